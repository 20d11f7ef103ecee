using UnityEngine;
using UnityEngine.UI;

public class TextDuplicator : MonoBehaviour {

    public Text Reference_Text;
    public Text Target_Text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copies the reference text every frame, so the target mirrors it.
        Target_Text.text = Reference_Text.text;
	}
}
