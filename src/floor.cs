/*
 * Represents one stacked floor. At start it scatters decorations over a 4×4 grid, placing them one
 * by one. Later it clears all of them, or about half on damage. When the game ends, dead() hands
 * the floor to physics so it tumbles away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class floor : MonoBehaviour {
	
	public Collider collider;
	public Rigidbody rigidBody;
    public GameObject deco;
    public List<GameObject> ar_deco = new List<GameObject>();

    void Start() {
        StartCoroutine("setDecoAll");
    }

    public void dead() {
        rigidBody.isKinematic = false;

        // Both vectors are normalized, so the force and torque each have magnitude 50 whatever
        // values were drawn.
        Vector3 point = new Vector3(Random.Range(-10f,10f),Random.Range(-10f,10f),Random.Range(-10f,10f));
        Vector3 point2 = new Vector3(Random.Range(-10f,10f),Random.Range(-10f,10f),Random.Range(-10f,10f));

        rigidBody.AddForce(point.normalized * 50);
        rigidBody.AddTorque(point2.normalized * 50);
    }

    IEnumerator setDecoAll() {
        // Each of the 16 cells gets a decoration with a 1-in-4 chance, at local offsets −1.5 to
        // 1.5 in steps of 1. The 0.2 s pause follows only a placed decoration.
        for (int i=0; i<4; i++) {
            for (int j=0; j<4; j++) {
                if (Random.Range(0,4) == 0) {
                    setDeco(-1.5f+ i, -1.5f + j);
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
    }

    public void setDeco(float x, float z) {

        GameObject deco2 = Instantiate(deco,transform.position,Quaternion.identity) as GameObject;
        deco2.transform.parent = transform;
        deco2.transform.localPosition = new Vector3(x, 0, z);
        deco2.transform.localEulerAngles = new Vector3(0, 90 * Random.Range(0, 4), 0);

        ar_deco.Add(deco2);
    }

    public void removeAllDeco() {
        for (int i = 0; i < ar_deco.Count; i++) {
            GameObject deco = ar_deco[i];
            deco.GetComponent<deco>().deadAndDel();
        }
        ar_deco = new List<GameObject>();
    }

    /// <summary>
    /// Each decoration is destroyed with a 1-in-2 chance, then the whole list is replaced.
    /// Survivors stay in the scene but are no longer tracked.
    /// </summary>
    public void damage() {
        for (int i = 0; i < ar_deco.Count; i++)
        {
            GameObject deco = ar_deco[i];
            if (Random.Range(0, 2) == 0)
            {
                deco.GetComponent<deco>().deadAndDel();
            }
        }
        ar_deco = new List<GameObject>();
    }
}
