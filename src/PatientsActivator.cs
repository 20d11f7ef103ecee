using UnityEngine;
public class PatientsActivator : MonoBehaviour {

	public PatientOrgans[] patientOrgans;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[System.Serializable]
	public class PatientOrgans{
		public GameObject[] Organs;
	}
}
