/*
 * Builds a one-button message popup; its callback reports YES through OnComplete, then destroys
 * the popup object.
 */
using UnityEngine;

public class WP8Message : WP8PopupBase {
    public static WP8Message Create(string title, string message) {

        WP8Message msg = new GameObject("WP8Message").AddComponent<WP8Message>();
        msg.title = title;
        msg.message = message;
		msg.init ();

        return msg;
    }
	
	public void init() {
	}

	public void onPopUpCallBack() {
		OnComplete(WP8DialogResult.YES);
		Destroy(gameObject);
	}
}
