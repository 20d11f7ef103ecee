/*
 * Drives a mask slot for the current mission. If the mission needs no mask, the mask is parked
 * here at start. Otherwise trigger events track whether the mask is inside, and Update reports
 * that to the mission and pulses the indicator green or red. Placing the mask also pins it here
 * and closes the head's eyes.
 */
using UnityEngine;

public class MaskConnection : MonoBehaviour
{
    public GameObject mask;
    public gMission gm;
    public MissionController mc;
    bool MaskRequired;
    bool MaskIsOn;
    public Renderer mr;
    public GameObject Head;

    // Use this for initialization
    void Start()
    {
        // levelCurrent is the mission's own index, as MissionController activates it.
        gm = mc.mission[PlayerPrefs.GetInt("levelCurrent")].GetComponent<gMission>();
        // MaskRequired is set only here, so when no mask is needed Update does nothing for the
        // rest of the scene.
        if (gm.MaskRequired)
            MaskRequired = true;
        else
        {
            mask.GetComponent<Rigidbody>().isKinematic = true;
            mask.transform.position = transform.position;
            Head.GetComponent<HeadBehaviour>().CloseYourEyes = true;
        }

        mr.material.color = Color.white;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == mask)
            MaskIsOn = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == mask)
            MaskIsOn = false;
    }

    void Update()
    {
        if (MaskRequired)
        {
            if (MaskIsOn)
            {
                gm.MaskIsOn = true;

                // The two branches form a 2 s loop. At t=1.25 the color is Lerp(white, green,
                // 0.25), nearly white, and at 1.9 it is nearly green. At 2.25 it is Lerp(green,
                // white, 0.25), still nearly green, so the color fades back without a jump.
                if (Time.time % 2 >= 1f)
                {
                    mr.material.color = Color.Lerp(Color.white, Color.green, Time.time % 1f);
                }
                else
                {
                    mr.material.color = Color.Lerp(Color.green, Color.white, Time.time % 1f);
                }


                mask.GetComponent<Rigidbody>().isKinematic = true;
                mask.transform.position = transform.position;
                Head.GetComponent<HeadBehaviour>().CloseYourEyes = true;



            }

            else
            {
                gm.MaskIsOn = false;

                if (Time.time % 2 >= 1f)
                {
                    mr.material.color = Color.Lerp(Color.white, Color.red, Time.time % 1f);
                }

                else
                {
                    mr.material.color = Color.Lerp(Color.red, Color.white, Time.time % 1f);
                }

                



            }

        }
    }
}
