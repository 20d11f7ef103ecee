/*
 * Runs the main menu and shop, keeping money, owned items, equipped-item cells, supplies and level
 * stars in PlayerPrefs and redrawing the UI from those keys after each change. Awake seeds
 * defaults on first launch, then UpdateEverything reloads everything from PlayerPrefs. A purchase
 * takes two steps: a try button opens a confirmation panel and records tryToBuyThisId, then
 * BTN_IWantToBuyIt or BTN_IDontWantToBuyIt finishes it. Ids below 100 are shop items, ids from 100
 * are supplies, and 200 marks an empty cell.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuManager : MonoBehaviour {
	public GameObject loadingText;
	public GameObject[] MenuPanels;
	int CurrentMenuPage;
	public Text[] MoneyText;
	public int money;
	public bool[] BuyedItems;
	public Text[] ShopItemsCostsTexts;
	public int[] ShopItemsCosts;
	public int[] NewCellsCosts;
	public GameObject[] Items;
	public GameObject[] AllItemCells;
	public GameObject[] TakenItemMarks;
	public GameObject[] TakenItemCells;
	public GameObject[] ItemsInCells;
	/// <summary>
	/// Equipped item id per cell, mirrored to the takenitem_id=N keys; kept sorted ascending, so
	/// items come before empty (200) cells.
	/// </summary>
	public int[] ItemsInCellsID = new int[5];
	int ItemCellsAmount;

	public GameObject Syringe;
	public GameObject[] SupplyMarks;
	public int[] SupplyCosts;
	public GameObject[] SupplyCostSigns;
	public GameObject[] SupplyTakenCells;

	public GameObject RewardWasGivenPanel;

	public GameObject AreYouSureYouWantToBuyItPanel;
	public GameObject AreYouSureItemPlace;
	public GameObject AreYouSureItem;
	public Text AreYouSureItemCost;
	public GameObject[] SupplyItems;
	public GameObject[] SupplyTexts;
	public GameObject AreYouSureYouWantToBuyItText;

	/// <summary>
	/// Pending purchase: below 100 an item id, 100 and up a supply offset by 100.
	/// </summary>
	private int tryToBuyThisId;

	#region singleton
    private static MenuManager instance = null; 
   
    /// <summary>
    /// Returns the scene's MenuManager, or creates one on a new GameObject if none exists, and
    /// caches it.
    /// </summary>
    public static MenuManager Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MenuManager>();
                if (instance == null)
                {
                    GameObject NewGameObject = new GameObject("MenuManager");
                    instance = NewGameObject.AddComponent<MenuManager>();
                }
            }		
			
            return instance;
        }
    }
    #endregion

	/// <summary>
	/// Per-level stars filled by CalculateTotalStars; negative values are skipped by the total and
	/// by BTN_RandomLevel.
	/// </summary>
	public int[] lvlStars = new int[30];
	int StarsTotal;

	/// <summary>
	/// Seeds one unlocked cell, five empty cells, all 30 levels at -1, and levels 0, 10 and 20 at 0
	/// so each group of ten has one selectable level.
	/// </summary>
	void FirstRun () {
		PlayerPrefs.SetInt("firstrun", 1);
		PlayerPrefs.SetInt("itemcellsamount", 1);
		for(int i = 0; i < 5; i++){
			PlayerPrefs.SetInt("takenitem_id=" + i, 200);
		}

		for(int i = 0; i < 30; i++){
			PlayerPrefs.SetInt("lvlStar_id=" + i, -1);
		}
		Debug.Log("First run");
		PlayerPrefs.SetInt("lvlStar_id=0", 0);
		PlayerPrefs.SetInt("lvlStar_id=10", 0);
		PlayerPrefs.SetInt("lvlStar_id=20", 0);

	}

	void Awake () {
		// The firstrun key is written only by FirstRun, so defaults are seeded once.
		if(!PlayerPrefs.HasKey("firstrun")){
			FirstRun();
		}
		PlayerPrefs.SetInt("randomweapon", 200);
		UpdateEverything();
		SetSupplies();
		// showshop is a one-shot flag: the menu opens on panel 2, the flag is cleared and page 2
		// becomes the current page.
		if(PlayerPrefs.GetInt("showshop") == 1){
			MenuPanels[0].SetActive(false);
			MenuPanels[2].SetActive(true);
			PlayerPrefs.SetInt("showshop", 0);
			SetCurrentMenuPage(2);
		}
	}

	/// <summary>
	/// SetItemsInTakenCells runs before UpdateShop because it loads ItemsInCellsID, which
	/// IsItemTaken reads.
	/// </summary>
	public void UpdateEverything(){
		UpdateMoney(0);
		SetItemsInTakenCells();
		UpdateShop();
		ActivateTakenCells();
		CalculateTotalStars();
	}

	void FillTakenCells(){
		for(int i = 0; i < 5; i++){
		}
	}

	public void CalculateTotalStars(){
		// Missing keys read as -200 and only positive counts are added; e.g. stars 3, 0 and -1
		// total 3. The total is also saved under StarsTotal.
		StarsTotal = 0;
		for(int i = 0; i < 30; i++){
			lvlStars[i] = PlayerPrefs.GetInt("lvlStar_id=" + i, -200);
			if(lvlStars[i] > 0){
				StarsTotal += lvlStars[i];
			}
		}
		Debug.Log("Total stars:" + StarsTotal);
		PlayerPrefs.SetInt("StarsTotal", StarsTotal);
	}

	public void SetCurrentMenuPage(int PageId){
		CurrentMenuPage = PageId;
	}
	public void BackFromShop(){
		MenuPanels[CurrentMenuPage].SetActive(true);
	}

	/// <summary>
	/// Adds delta to the stored balance, saves it and writes it to every non-null label; delta 0
	/// just reloads and redraws. Callers check affordability first.
	/// </summary>
	public void UpdateMoney(int delta){
		money = PlayerPrefs.GetInt("money") + delta;
		PlayerPrefs.SetInt("money", money);
		for(int i = 0; i < MoneyText.Length; i++){
			if(MoneyText[i] != null){
				MoneyText[i].text = money.ToString();
			}
		}
	}

	void Update () {
	
	}

	void ActivateTakenCells(){
		ItemCellsAmount = PlayerPrefs.GetInt("itemcellsamount", 1);
		money = PlayerPrefs.GetInt("money");
		// Cells below the unlocked count are usable, the cell at the count is the next for sale,
		// tinted by affordability, and later cells are unavailable. E.g. 2 unlocked, money 300,
		// NewCellsCosts[2] = 250: cell 2 shows as buyable.
		for(int i = 0; i < TakenItemCells.Length; i++){
			if(i<ItemCellsAmount){
				TakenItemCells[i].transform.GetChild(0).gameObject.SetActive(false);
				TakenItemCells[i].GetComponent<Image>().sprite = Sprites.Instance.CellCanTake;
			}
			else if(i == ItemCellsAmount){
				if(NewCellsCosts[i]<=money){
					TakenItemCells[i].GetComponent<Image>().sprite = Sprites.Instance.CellCanBuy;
				}
				else{
					TakenItemCells[i].GetComponent<Image>().sprite = Sprites.Instance.CellCantBuy;
				}
			}
			else if(i > ItemCellsAmount){
				TakenItemCells[i].GetComponent<Image>().sprite = Sprites.Instance.CellCantBuy;
			}
		}
	}

	/// <summary>
	/// Clears every cell holding ItemID to 200; sorting then packs the remaining items to the
	/// front.
	/// </summary>
	void RemoveItemFromCell(int ItemID){
		for(int i = 0; i < ItemsInCells.Length; i++){
			if(ItemsInCellsID[i]==ItemID){
				ItemsInCellsID[i] = 200;
			}
		}
		SortItemsInCells();
	}

	/// <summary>
	/// Fills the last unlocked cell only if it is empty (id above 100). E.g. 2 cells holding [4,
	/// 200]: id 7 gives [4, 7]; with [4, 9] nothing is placed.
	/// </summary>
	void PutItemInCell(int ItemID){
		ItemCellsAmount = PlayerPrefs.GetInt("itemcellsamount", 1);
		if(ItemsInCellsID[ItemCellsAmount-1] > 100){
			Debug.Log("Placed item id=" + ItemID);
			ItemsInCellsID[ItemCellsAmount-1] = ItemID;
		}
		SortItemsInCells();
	}

	/// <summary>
	/// Bubble sort, repeating passes until one makes no swap: [200, 3, 200, 1, 200] becomes [1, 3,
	/// 200, 200, 200]. The result is saved and the cells redrawn.
	/// </summary>
	void SortItemsInCells(){
		bool AlreadySorted = false;
		while(!AlreadySorted){
			AlreadySorted = true;
			for(int i = 0; i < ItemsInCells.Length-1; i++){
				if(ItemsInCellsID[i]>ItemsInCellsID[i+1]){
					AlreadySorted = false;
					int tempInt = ItemsInCellsID[i];
					ItemsInCellsID[i] = ItemsInCellsID[i+1];
					ItemsInCellsID[i+1] = tempInt;
				}
			}
		}
		for(int i = 0; i < ItemsInCellsID.Length; i++){
			PlayerPrefs.SetInt("takenitem_id="+i, ItemsInCellsID[i]);
		}
		SetItemsInTakenCells();
	}

	/// <summary>
	/// The previous instance is destroyed first so repeated refreshes do not stack copies; only ids
	/// below 100 spawn, parented to the cell at 0.8 of the prefab's scale.
	/// </summary>
	void SetItemsInTakenCells(){
		for(int i = 0; i < TakenItemCells.Length; i++){
			ItemsInCellsID[i] = PlayerPrefs.GetInt("takenitem_id="+i, 200);
			if(ItemsInCells[i] != null){
				Destroy(ItemsInCells[i]);
			}
			if(ItemsInCellsID[i] < 100){
				ItemsInCells[i] = Instantiate(Items[ItemsInCellsID[i]], TakenItemCells[i].transform.position, Items[ItemsInCellsID[i]].transform.rotation);
				ItemsInCells[i].transform.SetParent(TakenItemCells[i].transform);
				ItemsInCells[i].transform.localPosition = Items[ItemsInCellsID[i]].transform.localPosition;
				ItemsInCells[i].transform.localScale = Items[ItemsInCellsID[i]].transform.localScale*0.8f;
			}
		}
	}

	bool IsItemTaken(int id){
		for(int i = 0; i < TakenItemCells.Length; i++){
			if(ItemsInCellsID[i]==id){
				return true;
			}
		}return false;
	}

	/// <summary>
	/// Owned items (haveitem_id key present) hide the price and show whether they are equipped;
	/// unowned ones show the price, tinted by whether money covers it.
	/// </summary>
	void UpdateShop () {
		money = PlayerPrefs.GetInt("money");
		for(int i = 0; i < AllItemCells.Length; i++){
			if(PlayerPrefs.HasKey("haveitem_id="+i)){
				ShopItemsCostsTexts[i].transform.parent.gameObject.SetActive(false);
				AllItemCells[i].GetComponent<Image>().sprite = Sprites.Instance.CellCanTake;
				TakenItemMarks[i].SetActive(true);
				if(IsItemTaken(i)){
					TakenItemMarks[i].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
				}else{
					TakenItemMarks[i].GetComponent<Image>().sprite = Sprites.Instance.MarkNotTaken;
				}
			}else{
				TakenItemMarks[i].SetActive(false);
				ShopItemsCostsTexts[i].text = ShopItemsCosts[i].ToString();
				if(money>=ShopItemsCosts[i]){
					AllItemCells[i].GetComponent<Image>().sprite = Sprites.Instance.CellCanBuy;
				}
				else{
					AllItemCells[i].GetComponent<Image>().sprite = Sprites.Instance.CellCantBuy;
				}
			}
		}
	}

	public void BTN_SelectDifficulty(int index){
		PlayerPrefs.SetInt ("difficulty", index);
	}

	/// <summary>
	/// Draws levels 0–29 until one has 0 or more stars and an open group: 0–9 always, 10–19 at 15
	/// total stars, 20–29 at 35. It needs CalculateTotalStars to have run and at least one level to
	/// qualify. MissionController reads the result from levelCurrent.
	/// </summary>
	public void BTN_RandomLevel(){
		bool loop = true;
		int level = 0;
		while(loop){
			level = Random.Range(0,30);
			if(lvlStars[level] >= 0){
				if(level>=10){
					if(level<20){
						if(StarsTotal >= 15){
							loop = false;
						}
					}else{
						if(StarsTotal >= 35){
							loop = false;
						}
					}
				}else{
					loop = false;
				}
			}
		}

		Debug.Log("Will be loaded level " + level);
		PlayerPrefs.SetInt("levelCurrent",level);
	}

	/// <summary>
	/// An owned item toggles in or out of the cells; an unowned, affordable one opens the
	/// confirmation panel with its model and price.
	/// </summary>
	public void BTN_TryToBuyItem(int ItemID){
		if(PlayerPrefs.HasKey("haveitem_id="+ItemID)){
			if(IsItemTaken(ItemID)){
				RemoveItemFromCell(ItemID);
			}else{
				PutItemInCell(ItemID);
			}
		}
		else if (PlayerPrefs.GetInt("money")>=ShopItemsCosts[ItemID]){
			RemoveAreYouSureTexts();
			AreYouSureYouWantToBuyItText.SetActive(true);
			tryToBuyThisId = ItemID;
			AreYouSureYouWantToBuyItPanel.SetActive(true);
			PlaceItemOnAreYouSurePanel(Items[ItemID]);
			AreYouSureItemCost.text = ShopItemsCostsTexts[ItemID].text;
			LANRIDORFlurry.Instance.pSetEventKeyVal("Try to buy item", ItemID.ToString());
		}
		UpdateShop();
	}

	public void BTN_TryToBuySupply(int ItemID){
		// ItemID-100 indexes the supply arrays; a supply whose mark already shows MarkTaken is not
		// offered again.
		if(SupplyMarks[ItemID-100].GetComponent<Image>().sprite != Sprites.Instance.MarkTaken){
			if(PlayerPrefs.GetInt("money")>=SupplyCosts[ItemID-100]){
				RemoveAreYouSureTexts();
				SupplyTexts[ItemID-100].SetActive(true);
				AreYouSureYouWantToBuyItPanel.SetActive(true);
				PlaceItemOnAreYouSurePanel(SupplyItems[ItemID-100]);
				AreYouSureItemCost.text = SupplyCosts[ItemID-100].ToString();
				tryToBuyThisId = ItemID;
				LANRIDORFlurry.Instance.pSetEventKeyVal("Try to buy supply", ItemID.ToString());
			}
		}

		UpdateShop();
	}

	public void BTN_StartGameFromShop(){
		Application.LoadLevel(1);
	}

	void RemoveAreYouSureTexts(){
		for(int i = 0; i < SupplyTexts.Length; i++){
			SupplyTexts[i].SetActive(false);
		}
		AreYouSureYouWantToBuyItText.SetActive(false);
	}

	/// <summary>
	/// The copy is kept in AreYouSureItem so confirming or cancelling can destroy it; it is shown
	/// at 1.5 times the prefab scale.
	/// </summary>
	void PlaceItemOnAreYouSurePanel(GameObject Prefab){
		AreYouSureItem = Instantiate(Prefab);
		AreYouSureItem.transform.SetParent(AreYouSureItemPlace.transform);
		AreYouSureItem.transform.localPosition = Prefab.transform.localPosition;
		AreYouSureItem.transform.localRotation = Prefab.transform.localRotation;
		AreYouSureItem.transform.localScale = Prefab.transform.localScale * 1.5f;
	}
	/// <summary>
	/// Items deduct their cost and save ownership here; supplies go to their buy method, which
	/// checks money again and charges its own fixed price.
	/// </summary>
	public void BTN_IWantToBuyIt(){
		Destroy(AreYouSureItem);
		int ItemID = tryToBuyThisId;
		LANRIDORFlurry.Instance.pSetEventKeyVal("Buy item", ItemID.ToString());
		if(ItemID<100){
			UpdateMoney(-ShopItemsCosts[ItemID]);
			PlayerPrefs.SetInt ("haveitem_id=" + ItemID, 1);
		}else{
			ItemID -= 100;
			switch(ItemID){
				default:
				break;
				
			case 0:
				BTN_BuySyringe();
				break;
				
			case 1:
				BTN_BuyDoping();
				break;
				
			case 2:
				BTN_BuyRandomWeapon();
				break;
				
			case 3:
				BTN_BuyBondage();
				break;
			}
		}
		UpdateShop();
	}
	public void BTN_IDontWantToBuyIt(){
		Destroy(AreYouSureItem);
		UpdateShop();
	}

	/// <summary>
	/// Clicking an unlocked cell empties it; clicking the next locked cell buys it if affordable.
	/// E.g. 1 unlocked, cell 1 costing 100, money 150: money becomes 50 and 2 cells are unlocked.
	/// </summary>
	public void BTN_Cell(int CellID){
		ItemCellsAmount = PlayerPrefs.GetInt("itemcellsamount", 1);
		money = PlayerPrefs.GetInt("money");
		if(CellID<ItemCellsAmount){
			if(ItemsInCellsID[CellID] < 100){
				ItemsInCellsID[CellID] = 200;
				SortItemsInCells();
			}
		}
		else if(CellID==ItemCellsAmount){
			if(NewCellsCosts[CellID]<=money){
				UpdateMoney(-NewCellsCosts[CellID]);
				PlayerPrefs.SetInt("itemcellsamount", ItemCellsAmount+1);
			}
		}
		UpdateEverything();
	}

	//...............................................................................SHOP METHODS
	public void BTN_BuySyringe(){
		// At most 3 syringes at 250 each; the icon goes in slot syr, the count before this
		// purchase, and the third (syr 2) marks the supply as maxed.
		int syr = PlayerPrefs.GetInt("syringes", 0);
		if(syr < 3){
			money = PlayerPrefs.GetInt ("money");
			if (money >= 250) {
				UpdateMoney(-250);
				PlayerPrefs.SetInt ("syringes", syr + 1);
				GameObject syringe = Instantiate (Syringe);
				syringe.transform.parent = SupplyTakenCells [syr].transform;
				syringe.transform.localPosition = Syringe.transform.localPosition;
				syringe.transform.rotation = Syringe.transform.rotation;
				syringe.transform.localScale = Syringe.transform.localScale;
				if(syr >= 2){
					SupplyMarks[0].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
					SupplyCostSigns[0].SetActive(false);
				}
			}
		}
		UpdateEverything();
	}
	public void BTN_BuyDoping(){
		if(PlayerPrefs.GetInt("Drugged") != 1){
			money = PlayerPrefs.GetInt ("money");
			if (money >= 500) {
				UpdateMoney(-500);
				PlayerPrefs.SetInt ("Drugged", 1);
				SupplyMarks[1].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
				SupplyCostSigns[1].SetActive(false);
			}
		}
		UpdateEverything();
	}
	public void BTN_BuyRandomWeapon(){
		// 200 means not bought; buying for 500 stores a random value 0–19 instead.
		if(PlayerPrefs.GetInt("randomweapon") == 200){
			money = PlayerPrefs.GetInt ("money");
			if (money >= 500) {
				UpdateMoney(-500);
				PlayerPrefs.SetInt ("randomweapon", Random.Range(0, 20));
				SupplyMarks[2].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
				SupplyCostSigns[2].SetActive(false);
			}
		}
	}
	public void BTN_BuyBondage(){
		if(PlayerPrefs.GetInt("bondage") == 0){
			money = PlayerPrefs.GetInt ("money");
			if (money >= 200) {
				UpdateMoney(-200);
				PlayerPrefs.SetInt ("bondage", 1);
				SupplyMarks[3].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
				SupplyCostSigns[3].SetActive(false);
			}
		}
	}

	//..........................................................................SHOP METHODS
	void SetSupplies(){
		// Restores the supply display on load: one syringe icon per saved syringe and the maxed
		// mark for each supply already at its limit.
		int syr = PlayerPrefs.GetInt ("syringes", 0);
		for (int i = 0; i < syr; i++) {
			GameObject syringe = Instantiate (Syringe);
			syringe.transform.parent = SupplyTakenCells [i].transform;
			syringe.transform.localPosition = Syringe.transform.localPosition;
			syringe.transform.rotation = Syringe.transform.rotation;
			syringe.transform.localScale = Syringe.transform.localScale;

		}
		if(syr >= 3){
			SupplyMarks[0].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
			SupplyCostSigns[0].SetActive(false);
		}
		if(PlayerPrefs.GetInt("Drugged", 0) == 1){
			SupplyMarks[1].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
			SupplyCostSigns[1].SetActive(false);
		}
		if(PlayerPrefs.GetInt("randomweapon") != 200){
			PlayerPrefs.SetInt ("randomweapon", Random.Range(0, 20));
			SupplyMarks[2].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
			SupplyCostSigns[2].SetActive(false);
		}
		if(PlayerPrefs.GetInt("bondage") == 1){
			PlayerPrefs.SetInt ("bondage", 1);
			SupplyMarks[3].GetComponent<Image>().sprite = Sprites.Instance.MarkTaken;
			SupplyCostSigns[3].SetActive(false);
		}
	}
}
