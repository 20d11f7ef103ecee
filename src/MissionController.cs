/*
 * Activates the mission chosen in the menu: Awake reads levelCurrent, turns on that mission object
 * and its canvas panel, keeps its gMission component for other scripts and copies the panel's text
 * to the tablet.
 */
using UnityEngine;
public class MissionController : MonoBehaviour {

	#region singleton
    private static MissionController instance = null; 
   
    /// <summary>
    /// Returns the scene's MissionController, creating one if none exists.
    /// </summary>
    public static MissionController Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MissionController>();
                if (instance == null)
                {
                    GameObject NewGameObject = new GameObject("MissionController");
                    instance = NewGameObject.AddComponent<MissionController>();
                }
            }		
			
            return instance;
        }
    }
    #endregion


	public int curMission;	//index of mission
	public GameObject[] mission;
	public GameObject[] missionCanvasPanels;
	public GameObject[] missionInfo;
	public gMission currentMission;
	public UnityEngine.UI.Text TabletText;

	void Awake () {
	// The saved index must be valid for both mission and missionCanvasPanels.
	curMission = PlayerPrefs.GetInt("levelCurrent");//getting mission from prefs
	mission[curMission].SetActive(true);
	missionCanvasPanels[curMission].SetActive(true);
	currentMission = mission[curMission].GetComponent<gMission>();
	TabletText.text = missionCanvasPanels[curMission].GetComponent<UnityEngine.UI.Text>().text;
	}
}
