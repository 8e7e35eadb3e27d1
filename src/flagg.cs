/*
 * Flag with a countdown sprite: each distinct object entering its trigger decrements num, spawns a
 * coin and raises OnFlagChage, and the flag completes when num reaches zero. Each frame it turns
 * to the camera's yaw, flipped 180 degrees when playerTurn is not 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class flagg : MonoBehaviour  {
	public GameObject coin;
	public int _num;
	public SpriteRenderer spr;
	public Sprite[] ar_sp ;
	public Sprite blindNum;
	public bool bl_complete;
	
	public int num {
		get {return _num;}
		set {
			_num = value;
			// ar_sp needs an entry for every value that num takes.
			spr.sprite = ar_sp[value];
		}
	}
	
	public List<GameObject> ar_coll = new List<GameObject>();

	public delegate void OnFlagEvent();
	public delegate void OnFlagChageEvent();
	public static event OnFlagEvent OnFlag;
	public static event OnFlagChageEvent OnFlagChage;
	
	void OnTriggerEnter(Collider coll) {

		// ar_coll makes each object count once, however often it re-enters the trigger.
		if (!bl_complete && !ar_coll.Contains(coll.gameObject)) {
			ar_coll.Add(coll.gameObject);
			num --;
			Instantiate(coin, transform.position, transform.rotation);
			
			if (num <= 0) {
				bl_complete = true;
				
			}
			OnFlagChage();

		}
	}
	
	
	void LateUpdate(){


			if (game.playerTurn == 0) {
				float targetValue = Camera.main.transform.eulerAngles.y;
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, targetValue, transform.eulerAngles.z);
			} else {
				float targetValue = Camera.main.transform.eulerAngles.y + 180f;
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, targetValue, transform.eulerAngles.z);
			}
		
	}
	
	public void setBlind() {

		spr.sprite = blindNum;
	}
}
