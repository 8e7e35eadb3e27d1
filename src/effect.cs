/*
 * Removes an effect object after delTime seconds, destroying it or deactivating it according to
 * delType, only when timerUse is set.
 */
using UnityEngine;

public class effect : MonoBehaviour  {
	public bool timerUse = true;
	public float delTime = 2f;
	public bool delType = true;
	// true = del, false = deActive

	void Start () {
		
		if (timerUse) {
			Invoke ("del", delTime);
		}
	}

	void del() {
		if (delType) {
			Destroy (gameObject);
		} else {
			gameObject.SetActive(false);
		}
	}


	
}
