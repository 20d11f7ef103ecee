/*
 * Runs one surgery mission. Awake tags and activates the organ lists; then every physics step
 * pulses organ emission colors and checks for completion, using flags that the trigger events on
 * the mission collider keep up to date. Wrong organs must leave the collider, correct organs must
 * be inside it, and every anaesthetic target's flag must be set. Once all three have held for more
 * than 3 seconds of physics time in total, GameManager.Instance.Win is called. The optional
 * countdown calls Lose when it runs out and prints the remaining time as minutes and seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gMission : MonoBehaviour
{
    public enum MissionArea
    {
        Head=0,
        Chest,
        Belly,
        Everything=10
    }

    public MissionArea missionArea;
    public int time;
    public float WinTimer = 0f;

    private MissionController mc;
    
    public List<GameObject> WrongOrgans;
    public List<GameObject> CorrectOrgans;
    public List<GameObject> AnaesteticTarget;

    /// <summary>
    /// These flag arrays are index-aligned with WrongOrgans, CorrectOrgans and AnaesteticTarget in
    /// that order, are sized in Awake, and all start false.
    /// </summary>
    public bool[] isRemoved;
    public bool[] isPlaced;
    public bool[] Anaesteted;

    public bool OldStillThere = true;
    public bool NewPlaced = false;
    public bool AnaesteticOk = false;

    Renderer[] RemoveOrgansRenderer;
    Renderer[] PlaceOrgansRenderer;
    [HideInInspector]
    public Renderer[] AnaesteticOrgansRenderer;

    /// <summary>
    /// Shared loop counter for every method in this class; this works because no loop that uses it
    /// calls another method that also loops with it.
    /// </summary>
    int i;

    [HideInInspector]
    public bool MaskRequired;
    [HideInInspector]
    public bool MaskIsOn;
    [HideInInspector]
    public bool MaskOk = false;
    bool win;

    public List<GameObject> DisabledObjects;

    private Color SickOrganColor = new Color(1f, 0, 0);
    private Color HealthyOrganColor = new Color(0, 1f, 0);
    private Color AnaestetedOrganColor = new Color(0, 0, 1f);

    //timer of doom
    public bool TimerOfDoomEnabled;
    public float TimeLeft;
    public Text TimeLeft_Text;
    bool ColliderCheck;


    void Awake()
    {        
        mc = GameObject.Find("missionController").GetComponent<MissionController>();

        isRemoved = new bool[WrongOrgans.Count];
        isPlaced = new bool[CorrectOrgans.Count];
        Anaesteted = new bool[AnaesteticTarget.Count];

        

        for (i = 0; i < AnaesteticTarget.Count; i++)
        {
            AnaesteticTarget[i].SetActive(true);
        }

        for (i = 0; i < WrongOrgans.Count; i++)
        {
            WrongOrgans[i].SetActive(true);
            // The tags set here are what OnTriggerEnter and OnTriggerExit test before mapping a
            // collider back to its list index.
            WrongOrgans[i].tag = "WrongOrgan";
        }

        for (i = 0; i < CorrectOrgans.Count; i++)
        {
            CorrectOrgans[i].SetActive(true);
            CorrectOrgans[i].tag = "CorrectOrgan";
        }

        for (i = 0; i < DisabledObjects.Count; i++)
        {
            DisabledObjects[i].SetActive(false);
        }

        if (TimerOfDoomEnabled)
        {
            TimeLeft_Text.gameObject.SetActive(true);
        }

        
        SetStartRenderers(out RemoveOrgansRenderer, WrongOrgans);
        SetStartRenderers(out PlaceOrgansRenderer, CorrectOrgans);
        SetStartRenderers(out AnaesteticOrgansRenderer, AnaesteticTarget);
    }

    /// <summary>
    /// Fills rend index-aligned with refOrgans, leaving null where an organ has no Renderer, and
    /// enables emission so that Colorize's _EmissionColor changes become visible.
    /// </summary>
    private void SetStartRenderers(out Renderer[] rend, List<GameObject> refOrgans)
    {
        rend = new Renderer[refOrgans.Count];

        for(i=0; i<refOrgans.Count; i++)
        {
            rend[i] = refOrgans[i].GetComponent<Renderer>();
            if(rend[i]!=null)
                rend[i].material.EnableKeyword("_EMISSION");
        }
    }

    void Start()
    {
        if (TimerOfDoomEnabled)
        {
            TimeLeft_Text.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Pulses emission with a 2-second period: in even seconds it fades from black up to
    /// TargetColor, and in odd seconds back down to black. At Time.time 2.25 it shows a quarter of
    /// TargetColor; at 3.25 it shows three quarters.
    /// </summary>
    public void Colorize(Renderer rend, Color TargetColor)
    {
        if (rend != null)
        {
            if (Time.time % 2 >= 1) 
                rend.material.SetColor("_EmissionColor", Color.Lerp(TargetColor, Color.black, Time.time % 1));
            else
                rend.material.SetColor("_EmissionColor", Color.Lerp(Color.black, TargetColor, Time.time % 1));
        }
    }

    private void CheckIfNeedColorization(GameObject organ, Renderer rend, Color TargetColor)
    {
        if (WrongOrgans.Contains(organ) && organ.GetComponent<OrganAutoPlacer>().IsInsideMissionCollider)
        {

        }  
    }



    /// <summary>
    /// Drives the pulse colors and recomputes OldStillThere and NewPlaced. A wrong organ that is
    /// also an anaesthetic target pulses red only after its Anaesteted flag is set; other wrong
    /// organs always pulse red, targets not yet anaesthetised pulse blue, and correct organs always
    /// pulse green.
    /// </summary>
    void CheckOrgans()
    {
        OldStillThere = false;
        for (i = 0; i < WrongOrgans.Count; i++)
        {
            if (AnaesteticTarget.Contains(WrongOrgans[i]))
            {
                if (Anaesteted[AnaesteticTarget.IndexOf(WrongOrgans[i])])
                {
                    Colorize(RemoveOrgansRenderer[i], SickOrganColor);
                }
            }
            else
            {                
                Colorize(RemoveOrgansRenderer[i], SickOrganColor);                
            }
            

            if (isRemoved[i] == false)
            {
                OldStillThere = true;
            }
        }

        for (i = 0; i < AnaesteticTarget.Count; i++)
        {
            if (Anaesteted[i] == false)
            { Colorize(AnaesteticOrgansRenderer[i], AnaestetedOrganColor); }
        }

        NewPlaced = true;
        for(i=0; i<CorrectOrgans.Count; i++)
        {
            Colorize(PlaceOrgansRenderer[i], HealthyOrganColor);

            if(isPlaced[i] == false)
            {                              
                NewPlaced = false;
            }
        }
    }

    /// <summary>
    /// Checks in order that all targets are anaesthetised, that no wrong organ is left in the
    /// collider and that every correct organ is placed; only then is this step's time added.
    /// WinTimer is never reduced, so the 3-second threshold counts every complete step rather than
    /// one unbroken run.
    /// </summary>
    void CheckWin()
    {        
        AnaesteticOk = true;

        for(i=0; i<AnaesteticTarget.Count; i++)
        {
            if (Anaesteted[i] == false)
            { AnaesteticOk = false; }
        }

        if (AnaesteticOk)
        {
            OldStillThere = false;
            for (i = 0; i < WrongOrgans.Count; i++)
            {
                if (isRemoved[i] == false)
                {
                    OldStillThere = true;
                }
            }

            if (OldStillThere == false)
            {
                
                NewPlaced = true;
                for (i = 0; i < CorrectOrgans.Count; i++)
                {

                    if (isPlaced[i] == false)
                    {
                        NewPlaced = false;
                    }
                }

                if (NewPlaced == true)
                {
                    WinTimer += Time.deltaTime;
                }
            }
        }
    }

    void FixedUpdate()
    {
        CheckOrgans();
        CheckWin();

        if (WinTimer > 3f)
        {
            GameManager.Instance.Win();
        }
        


        if (TimerOfDoomEnabled)
        {
            TimeLeft -= Time.deltaTime;

            // Running out calls Lose and clamps the displayed time at zero.
            if (TimeLeft < 0)
            {
                GameObject.Find("GameManager").GetComponent<GameManager>().Lose();

                TimeLeft = 0;
            }
            // Minutes always get a leading 0, and seconds get one when they are below 10. For
            // example, TimeLeft 125.7 gives 2 minutes and 5 seconds, shown as 02:05.
            if((int)(TimeLeft % 60) > 9)
            {
                TimeLeft_Text.text = "Time left: 0" + (int)(TimeLeft / 60) + ":" + (int)(TimeLeft % 60);
            }
            else
            {
                TimeLeft_Text.text = "Time left: 0" + (int)(TimeLeft / 60) + ":0" + (int)(TimeLeft % 60);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("WrongOrgan")) {
            // A wrong organ coming back into the collider counts as not removed. IndexOf gives -1
            // for an object that is not in the list, so every object carrying this tag must belong
            // to this mission's list.
            isRemoved[WrongOrgans.IndexOf(other.gameObject)] = false;            
        }

        if (other.CompareTag("CorrectOrgan")) {
                isPlaced[CorrectOrgans.IndexOf(other.gameObject)] = true;            
        }

        OrganAutoPlacer oap = other.GetComponent<OrganAutoPlacer>();
        if(oap!=null)
        {
            // Tells the organ's OrganAutoPlacer whether it is inside this mission's area.
            oap.IsInsideMissionCollider = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("WrongOrgan"))
        {
            // Leaving the collider is the only thing that marks a wrong organ as removed.
            isRemoved[WrongOrgans.IndexOf(other.gameObject)] = true;            
        }

        if (other.CompareTag("CorrectOrgan"))
        {
            isPlaced[CorrectOrgans.IndexOf(other.gameObject)] = false;            
        }

        OrganAutoPlacer oap = other.GetComponent<OrganAutoPlacer>();
        if (oap != null)
        {
            oap.IsInsideMissionCollider = false;
        }
    }
}
