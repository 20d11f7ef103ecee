/*
 * Hides its object three seconds after start and moves it 100 units down.
 */
using UnityEngine;

public class ReadMeAndIDisappear : MonoBehaviour {
	void Start () {
		Invoke("Disable", 3f);
	}

	public void Disable(){
		gameObject.SetActive(false);
		transform.Translate(Vector3.down * 100);
	}
	
	void Update () {
	
	}
}
