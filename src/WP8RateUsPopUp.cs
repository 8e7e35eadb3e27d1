/*
 * Builds a rate-us popup object with a title and message; accepting reports RATED and cancelling
 * reports DECLINED through OnComplete, and each then destroys the popup.
 */
using UnityEngine;


public class WP8RateUsPopUp : WP8PopupBase {
    public static WP8RateUsPopUp Create(string title, string message) {
        WP8RateUsPopUp msg = new GameObject("WP8RateUsPopUp").AddComponent<WP8RateUsPopUp>();
        msg.title = title;
        msg.message = message;
		msg.init ();

        return msg;
    }


	public void init() {
		
	}


	public void OnOkDel() {
		OnComplete(WP8DialogResult.RATED);
		Destroy(gameObject);
	}
	
	public void OnCancelDel() {
		OnComplete(WP8DialogResult.DECLINED);
		Destroy(gameObject);
	
	}
}
