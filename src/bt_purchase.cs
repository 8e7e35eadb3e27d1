/*
 * Shows the lock, price or owned icon for one in-app product id, and disables the button once a
 * non-consumable is owned. The state is recomputed whenever the object is enabled and again when
 * the billing service reports a connection, because product data is only read while the client is
 * connected.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_purchase : MonoBehaviour {
    public string id;
    public GameObject icon_lock, icon_price, icon_own;
    Button bt;

	void Awake () {
        bt = GetComponent<Button>();
        UM_InAppPurchaseManager.Client.OnServiceConnected += onInAppConnected;
    }

    void OnEnable()
    {
        check();
    }

    void onInAppConnected(UM_BillingConnectionResult result)
    {
        check();
    }

    void check()
    {
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            print("connected");
            icon_lock.SetActive(false);

            UM_InAppProduct product = UM_InAppPurchaseManager.GetProductById(id);
            // Consumables fall through to the price icon, since they can be bought again.
            if (product.IsConsumable == false && product.IsPurchased == true)
            {
                icon_own.SetActive(true);
                icon_price.SetActive(false);
                bt.enabled = false;
            }
            else
            {
                icon_price.SetActive(true);
                icon_own.SetActive(false);
            }
        }
        else
        {
            print("fail");
            icon_lock.SetActive(true);
            icon_price.SetActive(false);
            icon_own.SetActive(false);
        }
    }
}
