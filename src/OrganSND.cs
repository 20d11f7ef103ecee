/*
 * Plays the attached AudioSource when a collision's relative speed exceeds 2, then blocks replays
 * for 0.25 seconds through canSnd.
 */
using UnityEngine;
using System.Collections;

public class OrganSND : MonoBehaviour {
	private AudioSource snd;
	public bool canSnd = true;
	void Start(){
		snd = GetComponent<AudioSource>();
	}

	IEnumerator Play(){
		snd.Play ();
		canSnd = false;
		yield return new WaitForSeconds(0.25f);
		canSnd = true;
	}

	void OnCollisionEnter (Collision coll)
	{
		if (canSnd) {
			if (coll.relativeVelocity.magnitude > 2) {
				StartCoroutine("Play");
			}
		}
	}
}
