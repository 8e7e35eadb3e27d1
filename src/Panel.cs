/*
 * Makes a panel fill its parent and can start it hidden. Close hides it again for use from UI
 * buttons.
 */
using UnityEngine;

public class Panel : MonoBehaviour {

    public bool startClose;
    public bool autoZero = true;

    public void Awake()
    {
        RectTransform img = GetComponent<RectTransform>();
        if (autoZero)
        {
            // Zero offsets put the rect's edges exactly on its anchors.
            img.offsetMax = img.offsetMin = new Vector2(0, 0);
        }

        if (startClose)
        {
            gameObject.SetActive(false);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
