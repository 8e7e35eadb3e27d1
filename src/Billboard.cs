/*
 * Each frame after movement, matches the main camera's rotation so the object faces it.
 */
using UnityEngine;

public class Billboard : MonoBehaviour  {


	void LateUpdate() {
		this.transform.rotation = Camera.main.transform.rotation;
	}
}
