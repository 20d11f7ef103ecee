using UnityEngine;

public class Sprites : MonoBehaviour {

	public Sprite StarEnabled;
	public Sprite StarDisabled;

    public Sprite CellCanTake; //в магазине - ячейка, которую можно взять
    public Sprite CellCanBuy; //в магазине - ячейка, которую можно купить
    public Sprite CellCantBuy; //в магазине - ячейка, которую нельзя купить
    public Sprite MarkTaken; //в магазине - синяя галочка на ранее взятом оружии
    public Sprite MarkNotTaken; //в магазине - пустая синяя галочка на ранее взятом оружии


	private static Sprites instance;
    /// <summary>
    /// Finds the scene's Sprites on first access. If none exists, it creates an empty one whose
    /// sprite fields are unset.
    /// </summary>
    public static Sprites Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType(typeof(Sprites)) as Sprites;
				if (instance == null) {
					GameObject _GameObject = new GameObject();
					_GameObject.name = "Sprites";
					instance = _GameObject.AddComponent<Sprites>();
				}
			}
			return instance;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
