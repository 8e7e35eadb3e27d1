/*
 * A car whose position comes from the shared game cycle timer rather than from velocity, until a
 * crash with another car hands it to physics. On that crash it is pushed forward with a force that
 * uses speed capped at 20, raises OnCarCrash and spawns an explosion.
 */
using UnityEngine;

public class car : MonoBehaviour  {
	public GameObject ef_boom;
	public MeshRenderer mr;

	public Vector3 startPosition;
	public Vector3 origin;
	private Vector3 moveDir;

	private float startTime;
	public float speed = 1f;

	public Collider collider;
	public Rigidbody rigidBody;
	public float ty;

	private float readyTime = 0.7f;
	private float startDistance = 3.5f;

	private bool canRun;

	private bool _bl_physic;
	
	public delegate void OnCarCrashEvent();
	public static event OnCarCrashEvent OnCarCrash;
	
	private bool bl_physic {
		get {return _bl_physic;}
		
		set { 
			_bl_physic = value;
			if(value) {
				// Drag is zeroed so a car handed to physics keeps sliding and spinning.
				rigidBody.drag = 0f;
				rigidBody.angularDrag = 0f;
			}
		} 
	}

	void OnCollisionEnter(Collision coll) {
		GameObject car = coll.gameObject;
		if(car.CompareTag("car") && !bl_physic && canRun ) {
			bl_physic = true;

			if(speed < 20) {
				rigidBody.AddForce(transform.forward * speed * 50);
			}else {
				rigidBody.AddForce(transform.forward * 20 * 50);
			}

			OnCarCrash();

			Instantiate(ef_boom, transform.position, transform.rotation);
		} 
		
 	}
	
	void Awake() {
		run();
	}
	
	void run() {
		moveDir = transform.forward;	
		// Starts readyTime before the current point in the cycle and wraps into the previous cycle
		// if negative: with cycleTime 5 and cycleTimer 0.3, startTime is 4.6.
		startTime = game.cycleTimer - readyTime;

		if(startTime < 0) {
			startTime += game.cycleTime;
		}

		collider.enabled = true;
		tag = "car";
		canRun = true;
	}
	
	void FixedUpdate () {

		if(!bl_physic && canRun) {
			
			float t_time = 0;
			
			if(startTime <= game.cycleTimer) {
				t_time = game.cycleTimer - startTime;
			}else {
				// Covers the timer having wrapped past the cycle end: with startTime 4.6 and
				// cycleTimer 0.2, t_time is 5 − 4.6 + 0.2 = 0.6.
				t_time = game.cycleTime - startTime + game.cycleTimer;
			}
			
			// The collider is on only inside a square of half-width startDistance around origin on
			// x and z, so cars outside it cannot collide.
			if (transform.position.x > (startDistance + origin.x) || 
			    transform.position.x < (-startDistance +origin.x) || 
			    transform.position.z > (startDistance + origin.z) || 
			    transform.position.z  < (-startDistance + origin.z)) {

				collider.enabled = false;


			} else {
				collider.enabled = true;
			}
			// t_time − readyTime is negative for the first 0.7 seconds, so the car starts behind
			// startPosition and drives through it.
			rigidBody.MovePosition(startPosition + moveDir * speed * (t_time - readyTime));
			
		}

	}

	
	public void dead() {
		bl_physic = true;
		
		Vector3 tForceVec3 = new Vector3(Random.Range (-10f, 10f), Random.Range (0f, 10f), Random.Range (-10f, 10f));
		Vector3 tAngleVec3 = new Vector3(Random.Range (-10f, 10f), Random.Range (-10f, 10f), Random.Range (-10f, 10f));
		
		rigidBody.AddForce (tForceVec3.normalized * 50f);
		rigidBody.AddTorque (tAngleVec3.normalized * 50f);
	}

	public void makeNoSens() {
		transform.GetChild (1).gameObject.GetComponent<Collider> ().enabled = false;
	}
}
