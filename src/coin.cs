/*
 * Collectable coin that, once eaten, adds one to the UI count, plays a sound, rises 2 units while
 * spinning, and destroys itself when the rise finishes.
 */
using UnityEngine;
using System.Collections;

public class coin : MonoBehaviour  {
	public AudioSource as_coin;
	bool eaten;
	
	void Start() {
		eat ();
	}
	
	
	void OnTriggerEnter(Collider coll) {
		GameObject go = coll.gameObject;
		
		
		if (go.CompareTag("carSens")) {
			eat();
		}
	}
	
	
	public void eat() {
		// The eaten flag makes repeat calls, from Start or a later trigger, do nothing.
		if (eaten) return;
		eaten = true;
		ui.coin ++;
		as_coin.Play();
		// iTween calls del by name when the rise finishes, which also ends the endless coDelAni
		// spin.
		iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y +2f, "time", 0.6f, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "del"));
		StartCoroutine("coDelAni");
	}
	
	public void del() {
		
		Destroy(this.gameObject);
	}
	
	IEnumerator coDelAni() {
		
		while(true) {
			
			yield return new WaitForEndOfFrame();
			
			transform.eulerAngles += new Vector3(15f,15f,0f);
			
		}
		
	}

	IEnumerator coCheck() {
		yield return new WaitForSeconds (3f);
		if (transform.position.y < game.origin.y - 1f ) {
			del();
		}

	}
	
}
