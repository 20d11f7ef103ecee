using UnityEngine;

public class ShowLoadingAdsSign : MonoBehaviour {

    public GameObject LoadingAds;

	// Use this for initialization
	void Start () {
	
    }

    public void Show()
    {
        LoadingAds.SetActive(true);
        // Hides the sign four seconds after each Show call; each call schedules its own Hide.
        Invoke("Hide",4);
    }

    public void Hide()
    {
        LoadingAds.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
