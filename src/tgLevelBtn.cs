/*
 * Level-select button that shows a level's saved star count and, when pressed, loads the Game
 * scene with that level stored as current.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgLevelBtn : MonoBehaviour
{

    public int nLevel;
    public Text text;

    public Sprite imgBtn;
    public Sprite imgBtnLocked;
    public GameObject[] stars;
    public GameObject[] starsLocked;

    public void LoadLevel()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("levelCurrent", nLevel);
        Application.LoadLevel("Game");
    }

    /// <summary>
    /// A value of -1 locks the button: locked sprite, no stars or label, and the Button disabled.
    /// Otherwise n stars are shown; for n = 2, placeholders 0 and 1 and earned star 2 are hidden.
    /// Objects are only ever deactivated here, so the result depends on their starting state.
    /// </summary>
    public void SetStars(int n)
    {
        if (n == -1)
        {
            for (int i = 0; i < 3; i++)
            {
                GetComponent<Image>().sprite = imgBtnLocked;
                starsLocked[i].SetActive(false);
                stars[i].SetActive(false);
            }
            text.text = string.Empty;
            GetComponent<Button>().enabled = false;
        }
        else
        {
            GetComponent<Image>().sprite = imgBtn;
            for (int i = 0; i <= (n - 1); i++)
            {
                starsLocked[i].SetActive(false);
            }
            for (int i = n; i < 3; i++)
            {
                stars[i].SetActive(false);
            }
            text.text = nLevel.ToString();
        }
    }
}
