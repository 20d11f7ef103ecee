using UnityEngine;

/// <summary>
/// Holds only the start and level panel references.
/// </summary>
public class ShowLevelsAfterGame : MonoBehaviour {

    public GameObject StartPanel; 
    public GameObject LevelPanel;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
