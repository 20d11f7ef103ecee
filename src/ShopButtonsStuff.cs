using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// References for one shop cell: its mark, its price display and its item.
/// </summary>
public class ShopButtonsStuff : MonoBehaviour {

	
	
	public GameObject TakeMark; //маленькая синяя галочка
	public GameObject PriceObject; //элемент с ценой сверху
	public Text PriceText; //сам текст с PriceObject

	public GameObject Weapon; //для маштабирования и поворота и подсветки
}
