/*
 * Holds store and social links and opens them. The rate link is logged and marks wasRate, which
 * stops ui from showing its rate popup. The Facebook page opens in the installed Android app when
 * present and in the browser otherwise. It also requests a game-service connection when the state
 * is disconnected.
 */
using UnityEngine;

public class others_manager : MonoBehaviour {
    public static others_manager instance;
    public string appLink_ios = "YOUR_IOS_APP_ID";
    public string appLink_android = "com.ZalbeBex.SpaceShowtime";
    public string devLink_ios = "itms-apps://itunes.apple.com/developer/idYOUR_DEVELOPER_ID";
    public string devLink_android = "market://search?q=pub:Renveria Studios";
    public string facebookPageNum = "YOUR_FACEBOOK_PAGE_ID";

    void Start () {
        instance = GetComponent<others_manager>();
	}

    public void linkToAppPage()
    {
        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SendEventHit("others", "link", "rateLink", -1, false);

        PlayerPrefs.SetInt("wasRate", 1);
        Application.OpenURL("market://details?id=" + appLink_android);
    }

    public void linkToDeveloperPage()
    {
        Application.OpenURL(devLink_android);
    }

    public void linkToFacebookPage()
    {
        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SendEventHit("others", "link", "infoFaceBook", -1, false);

        // 설치여부 확인 후 이동
        if ( Application.platform == RuntimePlatform.Android && checkPackageAppIsPresent("com.facebook.katana") )
        {
            Application.OpenURL("fb://page/" + facebookPageNum);
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/" + facebookPageNum);
        }
    }

    public void checkGameServiceConnect()
    {
        // Connect is requested only when the state is DISCONNECTED; any other state is left as is.
        if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.DISCONNECTED)
        {
            UM_GameServiceManager.instance.Connect();
        }
    }

    /// <summary>
    /// Gets the Android PackageManager through JNI, lists all installed packages and scans their
    /// packageName fields for the given one. linkToFacebookPage checks for Android first, so these
    /// Java calls only run on Android.
    /// </summary>
    bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject apps = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = apps.Call<int>("size");

        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject app = apps.Call<AndroidJavaObject>("get", i);
            string pname = app.Get<string>("packageName");
            if (pname.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }
}
