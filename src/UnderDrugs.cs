/*
 * Turns on a wobbling chromatic aberration and the camera's drugged breathing for one scene start
 * after "Drugged" was set to 1.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class UnderDrugs : MonoBehaviour {

    public VignetteAndChromaticAberration vignetteAndChromaticAbberation;
    public gCameraController_x gcamera;


	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("Drugged") == 1)
        {
            // The flag is cleared so the effect lasts only for this load.
            PlayerPrefs.SetInt("Drugged", 0);
            vignetteAndChromaticAbberation.enabled = true;
            gcamera.InjectDrugs();
        }
        else
        {
            // Disabling the component stops Update.
            this.enabled = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Sweeps between -80 and 80, taking 2 s each way.
        vignetteAndChromaticAbberation.chromaticAberration = Mathf.PingPong(Time.time*80.0f,160.0f)-80.0f;
    }
}
