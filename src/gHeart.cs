/*
 * Pulses a heart image at heartNum beats per minute by scaling it up and snapping it back.
 */
using UnityEngine;
using System.Collections;

public class gHeart : MonoBehaviour {
    public RectTransform img;
	public int heartNum;
	public float seed;

	// Use this for initialization
	void Start () {
		// First beat comes after 100/heartNum seconds, e.g. 60 gives about 1.7 s.
		seed = 1f / heartNum * 100f;
	}
	
	// Update is called once per frame
	void Update () {
		seed -= Time.deltaTime;
		if (seed < 0)
		{
			// Later beats come every 60/heartNum seconds, e.g. 60 gives one per second.
			seed = 60f / heartNum;
			StartCoroutine("Bum");
		}
	}

	IEnumerator Bum()
	{
		float i = 1.0f;
		// Grows in steps of 0.02 up to 1.2 at one step per frame at most, then resets to normal
		// size.
		while (i < 1.2f)
		{
			yield return new WaitForSeconds(0.01f);
            img.localScale = new Vector3(i, i, 1f);
			i += 0.02f;
		}
        img.localScale = new Vector3(1f, 1f, 1f);
	}
}
