/*
 * Records, for each organ type, the body slots an organ can occupy, with a parallel busy flag per
 * slot. The single instance is found lazily and created if missing. Awake sizes every busy array
 * to its slot count, all false.
 */
using UnityEngine;
/// <summary>
/// Every slot inside the body where an organ of each type can sit, and which of them are taken.
/// </summary>
public class AllOrgansCorrectPlaces : MonoBehaviour {

	#region singleton
    private static AllOrgansCorrectPlaces instance = null; 
   
    public static AllOrgansCorrectPlaces Instance
    {
        get 
        {
            if (instance == null)
            {
                // An existing component in the scene is preferred; a new object is created only
                // when none is found.
                instance = FindObjectOfType<AllOrgansCorrectPlaces>();
                if (instance == null)
                {
                    GameObject NewGameObject = new GameObject("AllOrgansCorrectPlaces");
                    instance = NewGameObject.AddComponent<AllOrgansCorrectPlaces>();
                }
            }		
			
            return instance;
        }
    }
    #endregion

	public enum OrganType{
		Brain,
		Heart,
		Lungs,
		Stomach,
		Liver
	}

	[System.Serializable]
	public class Places{
		public OrganType organType;
		public Transform[] places;
		public bool[] busy;
	}

	public Places[] AllPlaces = new Places[0];

	void Awake () {
		for(int i = 0; i < AllPlaces.Length; i++){
			// Index i of busy and places names the same slot; any serialized flags are discarded
			// here.
			AllPlaces[i].busy = new bool[AllPlaces[i].places.Length];
		}
	}
}
