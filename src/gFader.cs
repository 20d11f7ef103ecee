using UnityEngine;

public class gFader : MonoBehaviour {
    public UnityEngine.UI.Image img;

    float t = 1;
	// Update is called once per frame
	void Update () {
        // Alpha falls from 1 to 0 over two seconds, then the object is destroyed.
        t -= Time.deltaTime / 2;
        img.color = new Color(0, 0, 0, t);
        if (t < 0)
        {
            Destroy(gameObject);
        }
	}
}
