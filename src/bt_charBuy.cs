/*
 * Holds a character's price and floor and mirrors each into its text label. The floor gets an "F"
 * suffix, so 3 shows as "3F".
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_charBuy : MonoBehaviour {
    public Text tx_price;
    public Text tx_floor;
    public int price;
    public int floor;
	
    public void setPrice(int num)
    {
        price = num;
        tx_price.text = price.ToString();
    }

    public void setFloor(int num)
    {
        floor = num;
        tx_floor.text = floor.ToString() + "F";
    }
}
