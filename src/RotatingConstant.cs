using UnityEngine;

public class RotatingConstant : MonoBehaviour {
	
	/// <summary>
	/// Rotation amount per axis, set in the inspector.
	/// </summary>
	public Vector3 RotatingAmount;

	// Use this for initialization
	void Start () {
	
	}
}
