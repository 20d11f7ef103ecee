/*
 * Pans the camera along z while the player holds a press near the left or right screen edge, then
 * clamps z to the bounds. Update runs the move and then the clamp on every frame.
 */
using UnityEngine;

public class gCameraController : MonoBehaviour {

    // свойства, ссылки
    private GameManager game;
    public Rect camBounds;

	// Use this for initialization
    void Start()
    {
        game = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    //серый экран
    void GrayScreen()
    {

    }

	// Update is called once per frame
    void Update()
    {

        CameraMove();
        BoundControll();

    }

    //движение камеры
    void CameraMove()
    {
        if (!game.gameIsPlay)
        {

        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                
                // Maps the pointer to -0.5..0.5 with 0 at the screen centre.
                float x = Input.mousePosition.x / Screen.width - 0.5f;
                float y = Input.mousePosition.y / Screen.height - 0.5f;

                // Only the outer 15% at each side, and only the middle band of height, scrolls.
                if ((Mathf.Abs(x) > 0.35f) && (Mathf.Abs(y) < 0.2f))
                {
                    // Example: x = 0.45 gives -0.1*50 = -5 units per second, away from the pressed
                    // side.
                    float Vx = -Mathf.Sign(x) * (Mathf.Abs(x) - 0.35f) * 50f * Time.deltaTime;

                    transform.position += new Vector3(0, 0, Vx);
                }
            }
        }
    }

    /// <summary>
    /// The rectangle's x limits are used for the z axis.
    /// </summary>
    void BoundControll()
    {
        if (transform.position.z < camBounds.xMin)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, camBounds.xMin);
        }
        if (transform.position.z > camBounds.xMax)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, camBounds.xMax);
        }
    }
}
