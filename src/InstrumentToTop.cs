/*
 * While touching a "person"-tagged object, pushes this Rigidbody upward at 15 units per second of
 * physics time.
 */
using UnityEngine;

public class InstrumentToTop : MonoBehaviour {


    Rigidbody rb;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
	}

    void OnCollisionStay(Collision coll)
    {
        if (coll.gameObject.tag == "person")
        {
            rb.position += new Vector3(0, 15 * Time.deltaTime, 0);
        }
    }
}
