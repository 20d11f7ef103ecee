using UnityEngine;

public class PlayerPrefsActivator : MonoBehaviour {
	public string[] PlayerPref;
	public int[] PlayerPrefValue;

	/// <summary>
	/// The object stays active only if every listed pref equals its paired value; an empty list
	/// keeps it active.
	/// </summary>
	void Awake(){
		bool allMatch = true;
		for(int i = 0; i<PlayerPref.Length; i++){
			if(PlayerPrefs.GetInt(PlayerPref[i])!=PlayerPrefValue[i]){
				allMatch = false;
			}
		}
		if(allMatch){
			gameObject.SetActive(true);
		}else{
			gameObject.SetActive(false);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
