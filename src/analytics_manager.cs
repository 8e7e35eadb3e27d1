/*
 * Sends a "Main" screen hit at start, then turns "category,action,label,value" strings into event
 * hits.
 */
using UnityEngine;

public class analytics_manager : MonoBehaviour {

		public static analytics_manager instance;

		void Start () {
				instance = GetComponent<analytics_manager>();
				GoogleAnalytics.Client.SendScreenHit ("Main");
		}

		public void sendEvent (string code) {
				string[] arrays = code.Split(','); 
				GoogleAnalytics.Client.SendEventHit (arrays [0], arrays [1], arrays [2], int.Parse(arrays [3]), false);
		}
}
