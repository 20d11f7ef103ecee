/*
 * Swaps the head's texture between open and closed eyes. Eyes blink at random while blood is fine,
 * and stay closed once blood drops below 1500 or CloseYourEyes is set. Each hit by an
 * "inst"-tagged object drains 50 blood from the shared GameManager.
 */
using UnityEngine;

public class HeadBehaviour : MonoBehaviour {

    private bool LowBlood;
    private bool blink;
    public Texture EyesOpen;
    public Texture EyesClose;
    public GameManager gm;
    public Renderer mr;
    private float eyesOpenTime;
    private float nextBlinkTime;
    public bool CloseYourEyes;

    void Start ()
    {
        mr = GetComponent<MeshRenderer>();
    }
	
	void Update ()
    {
        // This parses as (low blood and not yet latched) or CloseYourEyes. Either way LowBlood
        // latches true, and nothing in this class clears it.
        if (gm.bloodLevel < 1500f && !LowBlood || CloseYourEyes)
        {
            LowBlood = true;
            mr.material.mainTexture = EyesClose;
        }

        if (!LowBlood && !CloseYourEyes)
        {
            if (!blink)
            {
                // nextBlinkTime starts at 0, so the first blink happens on the first frame.
                if (nextBlinkTime < Time.time)
                {
                    blink = true;
                    mr.material.mainTexture = EyesClose;
                    eyesOpenTime = Time.time + Random.Range(0.5f, 1f);
                }
            }
            else
            {
                if (eyesOpenTime < Time.time)
                {
                    blink = false;
                    mr.material.mainTexture = EyesOpen;
                    // Eyes stay closed for 0.5–1 s, then stay open for 5–12 s before the next
                    // blink.
                    nextBlinkTime = Time.time + Random.Range(5f, 12f);
                }
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "inst")
        {
            gm.bloodLevel -= 50f;
        }
    }
}
