/*
 * Plays a random clip at random intervals, each drawn between coolDown.x and coolDown.y seconds (7
 * to 12 by default).
 */
using UnityEngine;

public class RandomAmbientSounds : MonoBehaviour {
	public AudioSource audioSource;
	public AudioClip[] ClipsToPlay;		
	public Vector2 coolDown = new Vector2(7, 12);
	float myTimer = 0;

	void Start () {
		myTimer = Time.time + Random.Range(coolDown.x, coolDown.y);
	}
	
	void Update () {
		if(myTimer<Time.time){
			audioSource.PlayOneShot(ClipsToPlay[Random.Range(0, ClipsToPlay.Length)]);
			myTimer = Time.time + Random.Range(coolDown.x, coolDown.y);
		}
	}
}
