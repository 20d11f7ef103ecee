/*
 * Lets the player remove two buttons by clicking them during play, only while the current
 * mission's mask is on; otherwise a warning text appears. Once both are gone, the napkin is handed
 * to physics.
 */
using UnityEngine;
public class NapkinAndButtons : MonoBehaviour {
	public GameObject Napkin;
	public GameObject Button1;
	public GameObject Button2;
	public Camera mainCamera;
	public GameManager gm;
	public MissionController mc;
	public gMission gMis;
	public GameObject HeShouldWearMask_Text;

	private int RemovedButtons = 0;

	void Start(){
		gMis = mc.mission[PlayerPrefs.GetInt("levelCurrent")].GetComponent<gMission>();

	}

	void Update () {
		if(gm.gameIsPlay){
			if(!Input.GetMouseButtonDown(0)){
				return;
			}
			// Each click casts a ray from the camera through the pointer, up to 100 units.
			RaycastHit objectHit = new RaycastHit ();

			//get the mouse position from the current camera and determine what was hit
			bool hit = Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition).origin, mainCamera.ScreenPointToRay(Input.mousePosition).direction, out objectHit, 100, Physics.DefaultRaycastLayers)
			;
			if(hit){
				if(objectHit.collider.gameObject == Button1){
					if(gMis.MaskIsOn){
						Destroy(Button1);
						RemovedButtons++;
					}else{
						HeShouldWearMask_Text.SetActive(true);
					}
				}

				if(objectHit.collider.gameObject == Button2){
					if(gMis.MaskIsOn){
						Destroy(Button2);
						RemovedButtons++;
					}else{
						HeShouldWearMask_Text.SetActive(true);
					}
				}
			}
			// Setting the count to 3 and disabling this component makes the release run once.
			if(RemovedButtons == 2){
				Napkin.GetComponent<Rigidbody>().isKinematic = false;
				Napkin.GetComponent<Collider>().enabled = true;
				RemovedButtons = 3;
				GetComponent<NapkinAndButtons>().enabled = false;
			}
		}
	}
}
