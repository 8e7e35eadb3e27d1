/*
 * Decoration that picks a random skin prefab at start and parents it under skinBox. When knocked
 * over, it becomes physical, flings itself with random force and torque, and is destroyed three
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class deco : MonoBehaviour  {
	public GameObject[] skins;
	public Transform skinBox;

	public Rigidbody rigidBody;

	void Start() {
		// The integer Random.Range excludes its upper bound, so every index of skins can be
		// chosen.
		GameObject go = Instantiate (skins [Random.Range (0, skins.Length)], Vector3.zero, transform.rotation) as GameObject;
		go.transform.parent = skinBox;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;

	}

	public void deadAndDel() {
		StartCoroutine("coDeadAndDel");
	}
	
	IEnumerator coDeadAndDel() {
		rigidBody.isKinematic = false;

		Vector3 tForceVec3 = new Vector3(Random.Range (-10f, 10f), Random.Range (0f, 10f), Random.Range (-10f, 10f));
		Vector3 tAngleVec3 = new Vector3(Random.Range (-10f, 10f), Random.Range (-10f, 10f), Random.Range (-10f, 10f));
		
		rigidBody.AddForce (tForceVec3.normalized * 300f);
		rigidBody.AddTorque (tAngleVec3.normalized * 150f);
		yield return new WaitForSeconds(3f);
		Destroy (gameObject);
	}
}
