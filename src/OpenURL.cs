/*
 * Passes a URL string to Application.OpenURL, for UI button events.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {
	public void OpenURLstr(string URL){
		Application.OpenURL(URL); 
	}
}
