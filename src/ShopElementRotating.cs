using UnityEngine;

public class ShopElementRotating : MonoBehaviour {
	
	public Vector3 Rotation = new Vector3(0,30,0);
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so Rotation is degrees per second: 30 makes one full turn in 12 s.
		transform.Rotate(Rotation * Time.deltaTime);
	}
}
