using UnityEngine;

/// <summary>
/// monoBehaivor 필요함
/// </summary>
public class ui_manager : MonoBehaviour {

    public static Transform box_ui;

	void Start () {
        // 자기 자신을 ui박스로 초기화
        box_ui = transform;
	}

    /// <summary>
    /// All lookups start at box_ui, which is only set in Start.
    /// </summary>
    public static void open( string path )
    {
        control(path, true);
    }
    public static void close( string path)
    {
        control(path, false);
    }
    public static void control(string path, bool bl_active)
    {
        // 전달 받은 변수를 대입하고 '/' 로 잘라서 대입합니다.
        string[] arr_path = path.Split('/');

        // 박스 ui에서 부터 자기가 찾고자 하는 UI페널을 찾아갑니다
        Transform tmpTransform = box_ui;

        for (int i = 0; i < arr_path.Length; i++)
        {
            // Each segment names a child "Panel-<segment>", e.g. "shop/buy" finds Panel-shop, then
            // its Panel-buy.
            tmpTransform = tmpTransform.FindChild("Panel-" + arr_path[i]);
        }

        // A segment with no match leaves null, and the next lookup or this call throws.
        tmpTransform.gameObject.SetActive(bl_active);
    }

    public static void control_sendMessage(string path, string func)
    {
        // 전달 받은 변수를 대입하고 '/' 로 잘라서 대입합니다.
        string[] arr_path = path.Split('/');

        // 박스 ui에서 부터 자기가 찾고자 하는 UI페널을 찾아갑니다
        Transform tmpTransform = box_ui;

        for (int i = 0; i < arr_path.Length; i++)
        {
            tmpTransform = tmpTransform.FindChild("Panel-" + arr_path[i]);
        }

        tmpTransform.gameObject.SendMessage(func);
    }

    public static void control_Broadcast(string path, string func)
    {
        // 전달 받은 변수를 대입하고 '/' 로 잘라서 대입합니다.
        string[] arr_path = path.Split('/');

        // 박스 ui에서 부터 자기가 찾고자 하는 UI페널을 찾아갑니다
        Transform tmpTransform = box_ui;

        for (int i = 0; i < arr_path.Length; i++)
        {
            tmpTransform = tmpTransform.FindChild("Panel-" + arr_path[i]);
        }

        tmpTransform.gameObject.BroadcastMessage(func);
    }

    public static bool isOpen(string path)
    {
        string[] arr_path = path.Split('/');
        Transform tmpTransform = box_ui;
        for (int i = 0; i < arr_path.Length; i++)
        {
            tmpTransform = tmpTransform.FindChild("Panel-" + arr_path[i]);
        }

        // activeInHierarchy is false if any parent panel is inactive, even when this panel is set
        // active.
        if (tmpTransform.gameObject.activeInHierarchy == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
