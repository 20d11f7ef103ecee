/*
 * Once the Rigidbody on this object stops being kinematic, removes the Rigidbody components of the
 * listed hair bodies that are still kinematic, then disables itself so this happens only once.
 */
using UnityEngine;

public class HairIsNotKinematicAnymore : MonoBehaviour {

    Rigidbody Cherep_rb;
    public Rigidbody[] Hair_rb;

    int i;

	// Use this for initialization
	void Start () {
        Cherep_rb = GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update () {
        if (!Cherep_rb.isKinematic)
        {

            for (i = 0; i < Hair_rb.Length; i++)
            {
                if (Hair_rb[i].isKinematic)
                {
                    Destroy(Hair_rb[i]);
                }
            }

            gameObject.GetComponent<HairIsNotKinematicAnymore>().enabled = false;


        }

        


    }
}
