/*
 * Camera rig that eases its yaw toward targetAngleY and its position toward tPos each frame, and
 * on a concept change recolours the background and fog and enables only that concept's particle
 * set.
 */
using UnityEngine;

public class camCenter : MonoBehaviour  {
	public GameObject innerCam;
	public Color[] backGroundColor;
	public GameObject[] ar_particle;
	
	public float targetAngleY;
	public float currentAngleY;

	public Vector3 tPos;

	void Awake() {
		targetAngleY = 0;
		currentAngleY = 0;
		game.OnConceptChage += HandleOnConceptChage;

	}





	void HandleOnConceptChage () {

		innerCam.GetComponent<Camera>().backgroundColor = backGroundColor[game.conceptNum];
		RenderSettings.fogColor = backGroundColor[game.conceptNum];

		for( int i = 0 ; i < ar_particle.Length ; i++) {
			ar_particle[i].SetActive(false);
		}
		ar_particle[game.conceptNum].SetActive(true);
	}

	
	
	void Update () {
		// Closes 5% of the remaining angle each frame: going from 0 toward 90 it reaches 4.5, then
		// 8.775.
		currentAngleY += (targetAngleY - currentAngleY) * 0.05f;
		this.transform.eulerAngles = new Vector3(transform.eulerAngles.x, currentAngleY, transform.eulerAngles.z);

		transform.position += (tPos - transform.position) * 0.1f;
	}
	public void damageCam() {
		// Kicks the inner camera 0.8 along x, then an elastic tween brings local x back to 0 over
		// 1.3 seconds.
		innerCam.transform.localPosition += new Vector3 (0.8f, 0f, 0f);
		iTween.MoveTo (innerCam, iTween.Hash ("x", 0f, "easeType", iTween.EaseType.easeOutElastic, "time", 1.3f, "isLocal", true));
	}
	
}
