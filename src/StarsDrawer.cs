/*
 * Shows up to three stars by swapping each image's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsDrawer : MonoBehaviour {

	public Image[] Stars;

	public void SetStars(int amount)
	{
		for (int i=0;i<3;i++)
		{
			// Example: amount 2 lights stars 0 and 1 and dims star 2.
			if (amount>i)
			{
				Stars[i].sprite = Sprites.Instance.StarEnabled;
			}
			else
			{
				Stars[i].sprite = Sprites.Instance.StarDisabled;
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}

}
