/*
 * Hides a difficulty's lock once the saved star total reaches StarsRequired, and otherwise shows
 * how many stars are needed when tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Unlocker : MonoBehaviour {
    public int Difficulty;

    public int StarsRequired;
    public GameObject StarsEarnedOnThisDifficulty;

    public GameObject EarnStarsToUnlock;
    public Text StarsRequredPopUpHintText;

    public void BTN_TryToBuy()
    {
        EarnStarsToUnlock.SetActive(true);
        StarsRequredPopUpHintText.text = StarsRequired.ToString();
    }

	// Use this for initialization
	void Start () {
        // With enough stars the star counter shows and this lock object switches itself off.
        if (PlayerPrefs.GetInt("StarsTotal") >= StarsRequired)
        {
            StarsEarnedOnThisDifficulty.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else
        {
            StarsEarnedOnThisDifficulty.SetActive(false);
        }
	}
}
