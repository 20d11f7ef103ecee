using UnityEngine;

public class TextLookingInCamera : MonoBehaviour {

    public Camera cam;
    public Transform camTrans;

	// Use this for initialization
	void Start () {

        if (cam == null) { cam = Camera.main; }
        camTrans = cam.transform;

        // The text hides itself three seconds after it starts.
        Invoke("DeactivateThis", 3);
	}
    void DeactivateThis()
    {
        gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        // Turns the forward axis toward the camera every frame.
        transform.LookAt(camTrans.position); 
	}
}
