/*
 * Pulses the listed renderers' colours between BasicColor and TargetColor.
 */
using UnityEngine;

public class ObjectGlow : MonoBehaviour {
	public Renderer[] Rend;
	public Color BasicColor;
	public Color TargetColor;

	int i;
	public void Colorize (Renderer rend, Color TargetColor){
		if (rend != null) {
			// Two-second ping-pong: at t = 3.25, Time.time % 2 is 1.25, so the colour is a quarter
			// of the way from TargetColor back to BasicColor.
			if (Time.time%2.0f >= 1.0f) {
				rend.material.SetColor ("_Color", Color.Lerp (TargetColor, BasicColor, Time.time % 1.0f));
			} else {
				rend.material.SetColor ("_Color", Color.Lerp (BasicColor, TargetColor, Time.time % 1.0f));
			}
		}
	}


	void Update () {
		for (i = 0; i < Rend.Length; i++) {
			Colorize (Rend [i], TargetColor);
		}
	}
}
