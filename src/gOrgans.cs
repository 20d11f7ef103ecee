/*
 * Reacts to hits on an organ that is still held kinematic. It can spawn blood on any contact. A
 * hit from an inst-tagged body moving faster than maxForce releases the organ to physics, breaks
 * its auto-placement and raises the blood level.
 */
using UnityEngine;

public class gOrgans : MonoBehaviour
{
    public Rigidbody rb;
    private OrganAutoPlacer organAutoPlacer;

    public bool CanBlood;
    public float maxForce = 1f;
    public float bloodDelta = 1f;


    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        organAutoPlacer = GetComponent<OrganAutoPlacer>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision coll)
    {
        if (rb.isKinematic)
        {
            if (CanBlood)
            {
                GameManager.Instance.MakeTheBlood(transform.position);
            }
            if (coll.gameObject.tag == "inst")
            {

                float speed = coll.collider.attachedRigidbody.velocity.magnitude;
             
                
                if (speed > maxForce)
                {
                    rb.isKinematic = false;

                    if (organAutoPlacer != null)
                    {
                        organAutoPlacer.BreakOrgan();
                    }
                    // Later scenes bleed more: scene 2 gives 1 + 2 × 0.15 = 1.3 times bloodDelta.
                    float sceneModifier = 1 + GameManager.Instance.CurrentScene * 0.15f;
                    GameManager.Instance.ChangeBloodLevelDelta(bloodDelta * sceneModifier);
                }                
            }
        }
    }
}
