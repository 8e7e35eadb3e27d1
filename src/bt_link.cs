/*
 * Logs a Google Analytics link event carrying url, then opens that url with the platform's
 * handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_link : MonoBehaviour {

    public string url;

    public void urlOpen()
    {
        GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
        GoogleAnalytics.Client.SendEventHit("others", "link", url, -1, false);

        Application.OpenURL(url);
    }
}
