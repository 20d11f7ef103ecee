/*
 * Drives the menus, level flow and saved progress through PlayerPrefs keys: sound (1 on, 0 off),
 * scores, levelCurrent, levelOpened, levelMax, and levelStarsN for each level N. In levelStarsN,
 * -1 means locked, 0 means unlocked with no stars, and 1 to 3 are the stars earned. Awake resets
 * the level score and calls PlayerLoadPrefs, which seeds missing keys, applies the sound setting
 * and unlocks levels. Button handlers switch popups or load scenes after setting timeScale back to
 * 1. Pause, shop, win and lose set timeScale to 0, which also stops Update from running the menu
 * and game refreshes. Win and WinWithStars record stars, open the next level and save.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgGame : MonoBehaviour
{
    [Header("For Debug")]
    public bool isDebugMode;

    [Header("Scenes Name")]
    public string strSceneMainMenu;
    public string strSceneGame;
    [Tooltip("Количество уровней")]
    [Header("Game Params")]
    public int levelMax = 6;
    [Tooltip("Количество очков в текущей сцене")]
    public int scoresOnCurrentLevel;

    public tgBar healthBar;
    [Tooltip("Текущее время в сцене")]
    public float ftimer;

    [Header("Popups")]
    public GameObject popupMainMenu;
    public GameObject popupLevels;
    public GameObject popupOptions;
    public GameObject popupPause;
    public GameObject popupWin;
    public GameObject popupLose;
    public GameObject popupShop;

    [Header("Sound Button Image")]
    public Image imgSoundBtn;
    public Sprite spSoundOn;
    public Sprite spSoundOff;
    public Slider sliderSound;

    [Header("Level Buttons")]
    public tgLevelBtn[] levelBtns;

    [Header("Stars")]
    public GameObject[] starsOn;
    public GameObject[] starsOff;

    bool isMainMenu;

    /// <summary>
    /// levelMax is written only when the main menu scene is loaded. If that key was never written,
    /// GetInt yields 0 and both star loops below do nothing.
    /// </summary>
    public void PlayerLoadPrefs()
    {
        if (Application.loadedLevelName == strSceneMainMenu)
        {
            isMainMenu = true;
            PlayerPrefs.SetInt("levelMax", levelMax);
        }

        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        if (!PlayerPrefs.HasKey("scores"))
        {
            PlayerPrefs.SetInt("scores", 0);
        }

        if (!PlayerPrefs.HasKey("levelCurrent"))
        {
            PlayerPrefs.SetInt("levelCurrent", 0);
        }

        if (!PlayerPrefs.HasKey("levelOpened"))
        {
            PlayerPrefs.SetInt("levelOpened", 1);
        }

        // Level 1 is seeded as 0 (unlocked) before the loop below runs; that loop only fills keys
        // that are absent, so level 1 is never marked locked.
        if (!PlayerPrefs.HasKey("levelStars1"))
        {
            PlayerPrefs.SetInt("levelStars1", 0);
        }

        for (int i = 1; i <= PlayerPrefs.GetInt("levelMax"); i++)
        {
            if (!PlayerPrefs.HasKey("levelStars" + i))
            {
                PlayerPrefs.SetInt("levelStars" + i, -1);
            }

        }

        // In the menu, both branches pass the stored flag to btnSoundSet so that the button sprite
        // and the slider match the saved setting.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.volume = 1;
            if (Application.loadedLevelName == strSceneMainMenu)
            {
                btnSoundSet(PlayerPrefs.GetInt("sound"));
            }
        }

        else
        {
            AudioListener.volume = 0;

            if (Application.loadedLevelName == strSceneMainMenu)
            {
                btnSoundSet(PlayerPrefs.GetInt("sound"));
            }
        } // if PlayerPrefs.GetInt("sound")

        // Unlock pass: a locked level becomes 0 once the level before it has at least one star.
        // It reaches levelStars2 to the last level.
        for (int i = 0; i < PlayerPrefs.GetInt("levelMax"); i++)
        {
            Debug.Log(PlayerPrefs.GetInt("levelStars" + (i + 1)));
            if (PlayerPrefs.GetInt("levelStars" + (i + 1)) < 0)
            {
                if (PlayerPrefs.GetInt("levelStars" + (i)) > 0)
                {
                    PlayerPrefs.SetInt("levelStars" + (i + 1), 0);
                }
            }
        }
        LoadL();
    } // void PlayerLoadPrefs

    public void LoadL()
    {
        if (isMainMenu == false)
        {
            int curLevel = PlayerPrefs.GetInt("levelCurrent");
            Debug.Log("<color=yellow><b>Level " + curLevel + " is Loaded</b></color>");
        }
    }

    /// <summary>
    /// levelBtns needs at least levelMax entries; button i shows the stars stored for level i + 1.
    /// </summary>
    public void LoadLevelButtons()
    {
        for (int i = 0; i < levelMax; i++)
        {
            levelBtns[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1)));
        }
    }

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }

    public void soundPlay(string s)
    {
        GameObject.Find(s).GetComponent<AudioSource>().Play();
    }

    public void btnQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// With a single level, level select is skipped and level 1 starts directly.
    /// </summary>
    public void btnStart()
    {
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt("levelMax") == 1)
        {
            PlayerPrefs.SetInt("levelCurrent", 1);
            Application.LoadLevel(strSceneGame);
        }
        else
        {
            btnLevelsOnOff(true);
            btnMainMenuOnOff(false);
            LoadLevelButtons();
        }
    }

    public void btnRestart()
    {
        Time.timeScale = 1;
        Application.LoadLevel(strSceneGame);
    }

    /// <summary>
    /// levelCurrent is capped at levelMax, so at the last level this reloads that same level; with
    /// levelMax 6 and levelCurrent 6, it stays 6.
    /// </summary>
    public void btnNextLevel()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("levelCurrent") < levelMax)
        {
            PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent") + 1);
        }
        Application.LoadLevel(strSceneGame);
    }

    public void btnLevel(int n)
    {
        Debug.Log("<color=yellow><b>Level " + n + " is Loaded</b></color>");
        Time.timeScale = 1;
        PlayerPrefs.SetInt("levelCurrent", n);
        Application.LoadLevel(strSceneGame);
    }

    public void btnMainMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel(strSceneMainMenu);
    }

    public void btnMainMenuOnOff(bool b)
    {
        if (b)
        {
            popupMainMenu.SetActive(true);
        }
        else
        {
            popupMainMenu.SetActive(false);
        }
    }

    public void btnOptionsOnOff(bool b)
    {
        if (b)
        {
            popupMainMenu.SetActive(false);
            popupOptions.SetActive(true);
        }
        else
        {
            popupMainMenu.SetActive(true);
            popupOptions.SetActive(false);
        }
    }

    public void btnLevelsOnOff(bool b)
    {
        if (b)
        {
            popupMainMenu.SetActive(false);
            popupLevels.SetActive(true);
        }
        else
        {
            popupMainMenu.SetActive(true);
            popupLevels.SetActive(false);
        }
    }

    /// <summary>
    /// Setting timeScale to 0 also halts the MainMenuUpd and GameUpd calls in Update until the game
    /// is unpaused.
    /// </summary>
    public void btnPauseOnOff(bool b)
    {
        if (b)
        {
            Time.timeScale = 0;
            popupPause.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            popupPause.SetActive(false);
        }
    }

    public void btnShopOnOff(bool b)
    {
        if (b)
        {
            Time.timeScale = 0;
            popupShop.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            popupShop.SetActive(false);
        }
    }

    /// <summary>
    /// Clamps stars to the range 1 to 3, so 0 becomes 1 and 5 becomes 3, then does the same
    /// bookkeeping as Win.
    /// </summary>
    public void WinWithStars(int stars)
    {
        Time.timeScale = 0;

        if (stars < 1)
        {
            stars = 1;
        }
        else
            if (stars > 3)
            {
                stars = 3;
            }

        Debug.Log("Stars" + stars);

        PlayerPrefs.SetInt("scores", (PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel));
        popupWin.SetActive(true);
        // All six star objects are switched on first. Then the first stars off-markers and the
        // on-markers from index stars upward are hidden; for 2 stars, starsOn 0 and 1 and starsOff
        // 2 stay visible.
        for (int i = 0; i < 3; i++)
        {
            starsOff[i].SetActive(true);
        }
        for (int i = 0; i < 3; i++)
        {
            starsOn[i].SetActive(true);
        }
        for (int i = 0; i < stars; i++)
        {
            starsOff[i].SetActive(false);
        }

        for (int i = stars; i < 3; i++)
        {
            starsOn[i].SetActive(false);
        }

        // Replaces whatever star count was stored for the current level.
        PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), stars);

        // Opens one more level only when the furthest opened level was just won and it is not the
        // last level. For example, winning level 3 with levelOpened 3 and levelMax 6 sets
        // levelOpened to 4.
        if ((PlayerPrefs.GetInt("levelCurrent") == PlayerPrefs.GetInt("levelOpened")) &&
          (PlayerPrefs.GetInt("levelOpened") < PlayerPrefs.GetInt("levelMax")))
        {
            PlayerPrefs.SetInt("levelOpened", PlayerPrefs.GetInt("levelOpened") + 1);
        }

        Save();
    }

    /// <summary>
    /// Derives stars from scoresOnCurrentLevel: 300 or more gives 3, 200 to 299 gives 2, and
    /// anything lower gives 1, so a score of 250 yields 2.
    /// </summary>
    public void Win()
    {
        Time.timeScale = 0;
        int stars = 0;
        PlayerPrefs.SetInt("scores", (PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel));
        popupWin.SetActive(true);
        if (scoresOnCurrentLevel >= 300)
        {
            stars = 3;
        }
        else if (scoresOnCurrentLevel >= 200)
        {
            stars = 2;
        }
        else
        {
            stars = 1;
        }

        for (int i = 0; i < 3; i++)
        {
            starsOff[i].SetActive(true);
        }
        for (int i = 0; i < 3; i++)
        {
            starsOn[i].SetActive(true);
        }
        for (int i = 0; i < stars; i++)
        {
            starsOff[i].SetActive(false);
        }

        for (int i = stars; i < 3; i++)
        {
            starsOn[i].SetActive(false);
        }

        PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), stars);

        if ((PlayerPrefs.GetInt("levelCurrent") == PlayerPrefs.GetInt("levelOpened")) &&
          (PlayerPrefs.GetInt("levelOpened") < PlayerPrefs.GetInt("levelMax")))
        {
            PlayerPrefs.SetInt("levelOpened", PlayerPrefs.GetInt("levelOpened") + 1);
        }

        Save();
    }

    public void Lose()
    {
        Time.timeScale = 0;
        popupLose.SetActive(true);
    }

    public void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Toggles the saved flag; the slider then mirrors the resulting volume, which is exactly 0 or
    /// 1.
    /// </summary>
    public void btnSoundOnOff()
    {

        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            imgSoundBtn.sprite = spSoundOn;
            AudioListener.volume = 1;
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            imgSoundBtn.sprite = spSoundOff;
            AudioListener.volume = 0;
        }
        sliderSound.value = AudioListener.volume;
    }

    /// <summary>
    /// A value of 1 turns sound on, and any other value turns it off. Turning sound on moves the
    /// slider to 1 only if it sat at 0, so a partial level the user chose is kept.
    /// </summary>
    public void btnSoundSet(int x)
    {

        if (x == 1)
        {
            PlayerPrefs.SetInt("sound", 1);
            imgSoundBtn.sprite = spSoundOn;
            AudioListener.volume = 1;
            if (sliderSound.value == 0)
            {
                sliderSound.value = 1;
            }
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            imgSoundBtn.sprite = spSoundOff;
            AudioListener.volume = 0;
            sliderSound.value = 0;
        }

    }

    /// <summary>
    /// In the menu, the slider sets the volume every frame. When it reaches 0 or moves off 0,
    /// btnSoundSet switches the saved flag and the button sprite to match.
    /// </summary>
    public void MainMenuUpd()
    {
        if (isMainMenu)
        {
            AudioListener.volume = sliderSound.value;
            if (AudioListener.volume == 0)
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    btnSoundSet(0);
                }
            }
            else
            {
                if (AudioListener.volume > 0)
                {
                    if (PlayerPrefs.GetInt("sound") == 0)
                    {
                        btnSoundSet(1);
                    }
                }
            }
        }

    }

    /// <summary>
    /// In debug mode, keys 1 to 3 force a win with that many stars, and key 0 forces a loss.
    /// </summary>
    private void DebugUpd()
    {
        if (isDebugMode)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                WinWithStars(1);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                WinWithStars(2);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                WinWithStars(3);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha0))
            {
                Lose();
            }
        }
    }

    /// <summary>
    /// The slider takes the current volume before PlayerLoadPrefs applies the saved sound setting,
    /// and the level score restarts at 0 on every scene load.
    /// </summary>
    void Awake()
    {
        if (Application.loadedLevelName == strSceneMainMenu)
        {
            Debug.Log("SNDVOL=" + AudioListener.volume);
            sliderSound.value = AudioListener.volume;
            MainMenuUpd();
        }

        scoresOnCurrentLevel = 0;

        PlayerLoadPrefs();
    }

    void Start()
    {
    }

    /// <summary>
    /// Nothing here runs while timeScale is 0, so ftimer counts only unpaused time.
    /// </summary>
    void Update()
    {
        if (Time.timeScale != 0)
        {
            ftimer += Time.deltaTime;

            MainMenuUpd();
            GameUpd();
        }
    }

    /// <summary>
    /// Runs only in game scenes: the health bar is re-clamped and redrawn each frame, and the debug
    /// keys are polled.
    /// </summary>
    public void GameUpd()
    {
        if (isMainMenu == false)
        {
            healthBar.Upd();
            DebugUpd();
        }
    }
}
