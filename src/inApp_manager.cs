/*
 * Connects to the billing service at start, fills each purchaseFlow label with its product's
 * localized price once connected, and runs purchases. A purchase shows the loading object and
 * subscribes a one-time finish handler. That handler credits coins for the three coin packs or
 * stores ad removal, then hides loading whether or not the purchase succeeded.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// purchaseFlow 가 붙으면 자동으로 그 상품 text-가격으로 변경
/// </summary>
[System.Serializable]
public class purchaseFlow
{
    public string id;
    public Text tx;
}

public class inApp_manager : MonoBehaviour {
    public GameObject loading;
    public static inApp_manager instance;
    public purchaseFlow[] purchaseFlow;

	void Start () {
        instance = GetComponent<inApp_manager>();

        UM_InAppPurchaseManager.Client.OnServiceConnected += onInAppConnected;
        UM_InAppPurchaseManager.Client.Connect();
    }

    void onInAppConnected(UM_BillingConnectionResult result) {
        for (int i = 0; i < purchaseFlow.Length; i++)
        {
            // Entries without a label are skipped, so an id can be listed without a price display.
            if (purchaseFlow[i].tx != null) {
                UM_InAppProduct product = UM_InAppPurchaseManager.GetProductById(purchaseFlow[i].id);
                purchaseFlow[i].tx.text = product.LocalizedPrice;
            }
        }
    }

    public void purchase(string productId)
    {
        loading.SetActive(true);
        // Subscribed per purchase and removed in the handler, so each purchase gets one callback.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Instance.Purchase(productId);
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result){
        // Unsubscribing first keeps this handler from also running on a later purchase's result.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        if (result.isSuccess)
        {
            if (result.product.id == "coin1")
            {
                // The ui.coin setter saves the new total and refreshes the coin label. The effect
                // is placed at the centre of the coin panel.
                ui.coin += 1600;
                GameObject ef = Instantiate(Resources.Load("prefab/ef_checkClear") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                ef.transform.parent = GameObject.Find("Panel - coin").transform;
                ef.transform.localPosition = Vector3.zero;
            }
            if (result.product.id == "coin2")
            {
                ui.coin += 3800;
                GameObject ef = Instantiate(Resources.Load("prefab/ef_checkClear") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                ef.transform.parent = GameObject.Find("Panel - coin").transform;
                ef.transform.localPosition = Vector3.zero;
            }
            if (result.product.id == "coin3")
            {
                ui.coin += 8200;
                GameObject ef = Instantiate(Resources.Load("prefab/ef_checkClear") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                ef.transform.parent = GameObject.Find("Panel - coin").transform;
                ef.transform.localPosition = Vector3.zero;
            }
            if (result.product.id == "removeAd")
            {
                ad_manager.instance.use_interstitialAd = false;
                // bt_ads checks this stored value at start, so the button stays hidden in later
                // sessions.
                PlayerPrefs.SetInt("removedAds", 562);
                bt_ads.instance.gameObject.SetActive(false);
            }
        }
        loading.SetActive(false);
    }
}
