/*
 * Adds rotDirSpeed to the local Euler angles every frame, so spin speed depends on frame rate.
 */
using UnityEngine;

public class autoRotation : MonoBehaviour  {
	public Vector3 rotDirSpeed;
	
	
	void Update () {
		transform.localEulerAngles += rotDirSpeed;
	}
}
