/*
 * Registers the shared instance. If PlayerPrefs holds the value inApp_manager writes after the
 * removeAd purchase, it hides the ad button and turns interstitial ads off.
 */
using UnityEngine;

public class bt_ads : MonoBehaviour {
    public static bt_ads instance;
    void Start()
    {
        instance = GetComponent<bt_ads>();
        if (PlayerPrefs.GetInt("removedAds", 0) == 562)
        {
            gameObject.SetActive(false);
            ad_manager.instance.use_interstitialAd = false;
        }
    }
}
