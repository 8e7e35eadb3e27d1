/*
 * Captures a screenshot and, on Android, opens the system share sheet with that image and a text
 * built from both store links plus shareLastString. The work runs in a coroutine so the capture
 * can be written before its path goes into the share intent. On other platforms the screenshot is
 * taken but nothing is shared.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class share_manager : MonoBehaviour {

    public string shareLink_ios = "https://itunes.apple.com/app/idYOUR_IOS_APP_ID";
    public string shareLink_android = "https://play.google.com/store/apps/details?id=com.ZalbeBex.SpaceShowtime";

    public string shareLastString;

    void Start () {
	
	}
	
    public void shareScreenshot()
    {
        StartCoroutine(co_shareScreenshot());
    }

    IEnumerator co_shareScreenshot()
    {
        Application.CaptureScreenshot( "screenshot.png" );
        // Waiting one frame lets the end-of-frame capture be written before its file is shared.
        yield return null;

        string shareText = "#Space Showtime /\niOS - " + shareLink_ios + "\nAndroid - " + shareLink_android + "\n" + shareLastString;
        // On devices a relative capture name lands under persistentDataPath, which is why the path
        // is rebuilt here.
        string destination = Path.Combine(Application.persistentDataPath, "screenshot.png");

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");

            // This later setType replaces the text/plain set above, so the intent goes out as a
            // PNG image.
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }

}
