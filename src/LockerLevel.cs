/*
 * Shows one level button's lock state, stars and best time from PlayerPrefs, and stores the chosen
 * level when it is started. Both ShowCorrectStars and BTN_StartLevel build the same key,
 * difficulty*10 + levelIndex, so the shown level and the started level stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockerLevel : MonoBehaviour {

	public int levelIndex;
	public GameObject lockButton;
	public StarsDrawer starsDrawer;
    public Text BestTime;
    public bool DebugMe = false;

	void OnEnable()
	{
		// Runs the display a moment after enabling rather than at once.
		Invoke("ShowCorrectStars", 0.05f);
	}

	void ShowCorrectStars()
	{
		// Example: difficulty 2, levelIndex 3 gives id 23.
		int id = PlayerPrefs.GetInt("difficulty")*10 + levelIndex;
        int starEarned = PlayerPrefs.GetInt("lvlStar_id="+ id.ToString());
        if (DebugMe){
            Debug.Log("Difficulty: " + PlayerPrefs.GetInt("difficulty"));
            Debug.Log("Index=" + id + "   starsAmount=" + starEarned);
        }
        // Only a negative stored value keeps the lock; an absent key reads as 0 and unlocks.
        if(starEarned >= 0)
        {
            starsDrawer.SetStars(starEarned);
            lockButton.SetActive(false);
            int t = PlayerPrefs.GetInt("lvlTimeBest" + id, 10000);
            if (t != 10000)
            {
                // Treats t as seconds and prints mm:ss, e.g. 754 gives "12:34".
                BestTime.text = (t / 600).ToString() + (t / 60 % 10).ToString() + ":" + (t % 60 / 10).ToString() + (t % 10).ToString();
            }
            else
            {
                BestTime.text = "N/A";
            }
        }
        else
        {
            lockButton.SetActive(true);
        }
	}

	public void BTN_StartLevel()
	{
		int id = PlayerPrefs.GetInt("difficulty")*10 + levelIndex;
		PlayerPrefs.SetInt("levelCurrent", id);
	}
}
