using UnityEngine;

/// <summary>
/// One shop line (a, b or c): its characters, tiers 1 to 3, stand one above another, gap apart.
/// Let go after a drag, it settles on the character nearest the shop's middle; an owned one
/// becomes the line's pick at once.
/// </summary>
public class shopListLine : MonoBehaviour {
    public string line;
    public bt_charBuy[] ar_char;
    public int[] ar_price;
    public int[] ar_floor;
    public Transform center;
    public float gap = 3f;
    public carManager cm;
    public int price;
    int tier;
    bool _bl_drag;

    public bool bl_drag {
        set
        {
            if (_bl_drag && !value)
            {
                settle(Mathf.RoundToInt((transform.position.y - center.position.y) / gap));
            }
            _bl_drag = value;
        }
        get { return _bl_drag; }
    }

    void Start()
    {
        for (int i = 0; i < ar_char.Length; i++)
        {
            ar_char[i].setPrice(ar_price[i]);
            ar_char[i].setFloor(ar_floor[i]);
        }
        settle(PlayerPrefs.GetInt("shopLinePick" + line, 1) - 1);
    }

    void settle(int index)
    {
        tier = Mathf.Clamp(index, 0, ar_char.Length - 1) + 1;
        transform.position = new Vector3(transform.position.x, center.position.y + (tier - 1) * gap, transform.position.z);

        bool own = PlayerPrefs.HasKey("char" + line + tier) || line + tier == "a1";
        price = own ? 0 : ar_price[tier - 1];
        if (own)
        {
            PlayerPrefs.SetInt("shopLinePick" + line, tier);
        }
    }

    public void buy()
    {
        ui.coin -= price;
        PlayerPrefs.SetInt("char" + line + tier, 1);
        PlayerPrefs.SetInt("shopLinePick" + line, tier);
        price = 0;
        cm.loadUseCar();
    }
}
