/*
 * Writes the total stars of one difficulty's ten levels into this object's Text on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsEarnedInThisDifficulty : MonoBehaviour {

	public int Difficulty;

	Text txt;
	// Use this for initialization
	void Start () {
		txt = GetComponent<Text>();
        int starsEarned = 0;
        for(int i = 0; i < 10; i++)
        {
            // Max counts negative entries as zero stars.
            starsEarned += Mathf.Max(0, MenuManager.Instance.lvlStars[Difficulty * 10 + i]);
        }
		txt.text = starsEarned.ToString();
	}
}
