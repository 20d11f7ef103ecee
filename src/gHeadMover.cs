using UnityEngine;

public class gHeadMover : MonoBehaviour {

    private Rigidbody rb;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
        // Range(1,100) yields 1 to 99, so about one frame in 99 adds a random yaw torque.
        if (Random.Range(1, 100) == 1)
        {
            rb.AddRelativeTorque(0, UnityEngine.Random.Range(-1000, 1000), 0);
        }
	}
}
