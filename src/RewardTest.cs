using UnityEngine;
using UnityEngine.UI;

public class RewardTest : MonoBehaviour {
    public GameObject prefabAds;

	// Use this for initialization
	void Start () {
		
	}
	
    /// <summary>
    /// Shows the ad prefab and adds 500 to the stored "money" balance straight away.
    /// </summary>
    public void ClickRewardTest()
    {
        Instantiate(prefabAds); // выводим рекламу
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 500); // награждаем игрока за просмотр рекламы (в нашем случае просто прибавляем PlayerPrefs)
    }
	// Update is called once per frame
	void Update () {
		
	}
}
