/*
 * Bobs a hint arrow above a position and hides it once the watched rigidbody moves faster than 1
 * unit per second; StartAnim must run first.
 */
using UnityEngine;

public class Pointer : MonoBehaviour {
	float phase;
	public TextMesh text;
	Rigidbody _rb;
	Vector3 hintPosition;
	public GameObject arrow;

	float speed = 4.0F;

	public void StartAnim(string txt, Rigidbody rb, Vector3 pos){
		text.text = txt;
		_rb = rb;
		hintPosition = pos;
		transform.position = pos;
	}


	void Update () {
		phase += speed*Time.deltaTime;
		arrow.transform.position = new Vector3(hintPosition.x, 1f + hintPosition.y + Mathf.Sin(phase)*0.1f, hintPosition.z);
		if(_rb.velocity.magnitude>1f){
			gameObject.SetActive(false);
		}
	}
}
