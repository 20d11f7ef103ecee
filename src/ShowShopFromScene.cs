/*
 * Opens the shop on scene start when another scene has set the "ShowShop" flag to 1. It hides the
 * start and non-shop panels, switches the menu manager to page 1 and toggles the extra object
 * lists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowShopFromScene : MonoBehaviour {

    int ShowShop;
    public GameObject ShopWindow_ToShow;
    public GameObject NotShop_ToDisable;
    public GameObject StartPanel_ToDisable;
    public MenuManager mm;
    public GameObject[] DisableThings;
    public GameObject[] EnableThings;


	// Use this for initialization
	void Start () {
	    ShowShop = PlayerPrefs.GetInt("ShowShop",0);

        if (ShowShop == 1)
        {
            ShopWindow_ToShow.SetActive(true);
            StartPanel_ToDisable.SetActive(false);
            NotShop_ToDisable.SetActive(false);

            mm.SetCurrentMenuPage(1);

            for (int n = 0; n < DisableThings.Length; n++)
            {
                DisableThings[n].SetActive(false);
            }
            for (int n = 0; n < EnableThings.Length; n++)
            {
                EnableThings[n].SetActive(true);
            }
        }
        // Clears the flag even when it was not set, so the shop opens only on the first load after
        // a request.
        PlayerPrefs.SetInt("ShowShop", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
