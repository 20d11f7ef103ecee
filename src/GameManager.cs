using UnityEngine;
/// <summary>
/// Keeps the patient's blood for one operation: it drains by the bleed rate, shows on tgGame's
/// health bar, and ends the game with Win (stars and best time saved) or Lose.
/// </summary>
public class GameManager : MonoBehaviour {

	#region singleton
    private static GameManager instance = null; 
   
    public static GameManager Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
                if (instance == null)
                {
                    GameObject NewGameObject = new GameObject("GameManager");
                    instance = NewGameObject.AddComponent<GameManager>();
                }
            }		
			
            return instance;
        }
    }
    #endregion

	public float bloodLevel = 10000f;
	public float bloodLevelDelta;	//blood lost per second
	public bool gameIsPlay = true;
	public int CurrentScene;
	public GameObject BloodPrefab;
	public tgGame game;
	float playTime;

	void Awake () {
		CurrentScene = PlayerPrefs.GetInt("levelCurrent");
	}

	void Start () {
		game.healthBar.max = (int)bloodLevel;
	}

	void Update () {
		if(gameIsPlay){
			bloodLevel -= bloodLevelDelta * Time.deltaTime;
			playTime += Time.deltaTime;
			game.healthBar.current = (int)bloodLevel;
			if(bloodLevel <= 0){
				Lose();
			}
		}
	}

	public void ChangeBloodLevelDelta(float delta){
		bloodLevelDelta += delta;
	}

	public void MakeTheBlood(Vector3 position){
		Instantiate(BloodPrefab, position, Quaternion.identity);
	}

	/// <summary>
	/// Stars against the mission's time: within it 3, within twice it 2, else 1. Only a better
	/// result is saved, and the next level of the same difficulty unlocks.
	/// </summary>
	public void Win(){
		if(!gameIsPlay){
			return;
		}
		gameIsPlay = false;
		int time = MissionController.Instance.currentMission.time;
		int stars = 1;
		if(playTime <= time){
			stars = 3;
		}else if(playTime <= time * 2){
			stars = 2;
		}
		int level = PlayerPrefs.GetInt("levelCurrent");
		if(stars > PlayerPrefs.GetInt("lvlStar_id=" + level)){
			PlayerPrefs.SetInt("lvlStar_id=" + level, stars);
		}
		if((int)playTime < PlayerPrefs.GetInt("lvlTimeBest" + level, 10000)){
			PlayerPrefs.SetInt("lvlTimeBest" + level, (int)playTime);
		}
		if(level % 10 < 9 && PlayerPrefs.GetInt("lvlStar_id=" + (level + 1)) == -1){
			PlayerPrefs.SetInt("lvlStar_id=" + (level + 1), 0);
		}
		game.WinWithStars(stars);
	}

	public void Lose(){
		if(!gameIsPlay){
			return;
		}
		gameIsPlay = false;
		game.Lose();
	}
}
