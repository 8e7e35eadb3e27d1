/*
 * At start, hides every iOS-listed object and shows every Android-listed object; no platform check
 * is made.
 */
using UnityEngine;

public class device_manager : MonoBehaviour {

		public GameObject[] ar_ios_object;
		public GameObject[] ar_android_object;

		void Start () {
				foreach (GameObject obj in ar_ios_object) {
						obj.SetActive(false);
				}
				foreach (GameObject obj in ar_android_object) {
						obj.SetActive(true);
				}
		}
}
