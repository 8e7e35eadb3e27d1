/*
 * Moves a trap up and down on the shared game cycle, shifted by a random phase chosen at start.
 * While the phase is under 0.2 the trap rises. Up to 0.7 it sinks with its collider on, and for
 * the rest of the cycle it stays down with the collider off.
 */
using UnityEngine;

public class trap : MonoBehaviour {
    float relativeTimer;
    float relativeStart;
    public Collider coll;

    void Start () {
        relativeStart = Random.Range(0, game.cycleTime);
    }
    
    void FixedUpdate () {
        relativeTimer = game.cycleTimer + relativeStart;
        // Example: with cycleTime 3, cycleTimer 2.5 and offset 1, the phase is 3.5 - 3 = 0.5,
        // inside the sinking window.
        if (relativeTimer > game.cycleTime) {
            relativeTimer -= game.cycleTime;
        }

        if (relativeTimer < 0.2f)
        {
            setY(relativeTimer / 0.2f);
        }
        else if ( relativeTimer < 0.7f )
        {
            setY(1f - (relativeTimer - 0.2f) / 0.5f);
            coll.enabled = true;
        }
        else
        {
            coll.enabled = false;
            setY(0f);
        }
    }
    
    void setY (float num)
    {
        // A num of 1 puts the trap at y 0, and 0 puts it at y -1.9.
        transform.localPosition = new Vector3(transform.localPosition.x, num * 1.9f - 1.9f, transform.localPosition.z);
    }
}
