/*
 * Frees a kinematic piece into physics when something strikes it fast enough, and changes the
 * blood level once. An empty canCrashBy accepts any collider; otherwise only objects with that tag
 * count.
 */
using UnityEngine;

public class gHair : MonoBehaviour {

    public string canCrashBy;
    public float maxForce;
	public int bloodDelta;
    private Rigidbody rb;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision coll)
    {
        // Both branches use the same speed test; only the tag filter differs.
        if (canCrashBy == string.Empty)
        {
            if (rb.isKinematic)
            {
                // Uses the striking body's speed, not the relative speed of the contact.
                float speed = coll.collider.attachedRigidbody.velocity.magnitude ;
                if (speed > maxForce)
                {
                    // Once non-kinematic, the isKinematic check blocks later hits, so bloodDelta
                    // is applied at most once.
                    rb.isKinematic = false;
                    GameObject.Find("GameManager").GetComponent<GameManager>().ChangeBloodLevelDelta(bloodDelta);
                }
            }
        }
        else
        {
            if (coll.gameObject.tag == canCrashBy)
            {
                if (rb.isKinematic)
                {
                    float speed = coll.collider.attachedRigidbody.velocity.magnitude;
                    if (speed > maxForce)
                    {
                        rb.isKinematic = false;
                        GameObject.Find("GameManager").GetComponent<GameManager>().ChangeBloodLevelDelta(bloodDelta);
                    }
                }
            }
        }
    }
}
