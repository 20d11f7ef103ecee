/*
 * Marks an organ as anaesthetised when the syringe's trigger touches it while it is placed.
 */
using UnityEngine;

public class SyringeInjection : MonoBehaviour {
    gMission gmis;

	// Use this for initialization
	void Start () {
        gmis = MissionController.Instance.currentMission;
	}
	
    public GameObject AnaesteticText;
    float SyringeTextTimer = 0;
    void OnTriggerEnter(Collider other)
    {
        // AnaesteticTarget, Anaesteted and AnaesteticOrgansRenderer are read by the same index i.
        if (gmis.AnaesteticTarget.Contains(other.gameObject))
        {
            int i = gmis.AnaesteticTarget.IndexOf(other.gameObject);
            // An organ already done is ignored.
            if (gmis.Anaesteted[i]) { return; }

            OrganAutoPlacer oap = other.GetComponent<OrganAutoPlacer>();
            if ((oap != null) && (oap.state == OrganAutoPlacer.State.isPlaced) )
            {
                // The floating text shows at most once every 3 seconds, but each hit still
                // anaesthetises its organ.
                if (SyringeTextTimer < Time.time)
                {
                    GameObject go = Instantiate(AnaesteticText, other.transform.position, Quaternion.identity);
                    go.SetActive(true);
                    SyringeTextTimer = Time.time + 3.0f;
                }
                gmis.Anaesteted[i] = true;
                gmis.Colorize(gmis.AnaesteticOrgansRenderer[i], Color.black);
            }
        }
    }
}
