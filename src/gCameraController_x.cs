/*
 * Drives the operating camera: edge-drag panning along x, zoom steps between preset points for the
 * mission area, and a shake cycle that moves through shake, aftershake and breath. Update pans
 * first, then shakes, then clamps x, so neither panning nor shaking leaves the x bounds. Zoom and
 * aftershake both read Points[CurrentZoom], and UnderDrugs calls InjectDrugs to enlarge the
 * breathing motion.
 */
using UnityEngine;

public class gCameraController_x : MonoBehaviour {

    // свойства, ссылки
    private GameManager game;
    public float xMin;
    public float xMax;
    public Transform[] PointsHead;
    public Transform[] PointsChest;
    public Transform[] PointsBelly;
    public Transform[] PointsEverything;

    /// <summary>
    /// Set once in Start from the mission area; every zoom and settle target comes from it.
    /// </summary>
    public Transform[] Points;

    /// <summary>
    /// Index into Points; it starts at 2, so Points needs at least three entries before aftershake
    /// reads it.
    /// </summary>
    private int CurrentZoom;

    private Camera cam;

    public bool isShaking = false;
    public bool isGoingToDefaultPosition = false;

    //Shake it babyyyy!!!
    [Header("Shake it baby")]
    public float shakingCooldown = 10f;
    private float shakingCooldownTimer = 10f;
    float shakingTimer = 0;
    public float shakeProbability = 0.25f;
    /// <summary>
    /// Starts in breath, the idle bobbing state.
    /// </summary>
    ShakingStatus shakingStatus = ShakingStatus.breath;
    public float duration = 3.0f;
    public float amplitude = 0.2f;
    public enum ShakingStatus { noShake, breath, shake, aftershake };
    public GameObject fallingGroundParticles;

	// Use this for initialization
    void Start()
    {
        cam = Camera.main;
        game = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Areas outside the listed ones fall back to PointsEverything.
        switch (MissionController.Instance.currentMission.missionArea)
        {
            case gMission.MissionArea.Head: //Голова
                Points = PointsHead;
                break;
            case gMission.MissionArea.Chest:
                Points = PointsChest; //Грудь
                break;
            case gMission.MissionArea.Belly:
                Points = PointsBelly; //Живот
                break;
            case gMission.MissionArea.Everything:
            default:
                Points = PointsEverything; //везде
                break;
        }

        CurrentZoom = 2;
    }

	// Update is called once per frame
    void Update()
    {
        CameraMove();
        ShakeIt();
        BoundControll();

        // X and C start or stop a shake by hand.
        if (Input.GetKeyDown(KeyCode.X))
        {
            StartShaking();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            StopShaking();
        }
    }

    public void Zoom(bool ZoomIn)
    {
        if (ZoomIn)
        {
            // Zoom stops at the ends of Points instead of wrapping.
            if (CurrentZoom < Points.Length - 1)
            {
                CurrentZoom++;
            }
        }
        else
        {
            if (CurrentZoom > 0)
            {
                CurrentZoom--;
            }
        }
        // Keeps the panned x and takes height, depth and rotation from the preset.
        transform.position = new Vector3(transform.position.x, Points[CurrentZoom].position.y, Points[CurrentZoom].position.z);
        transform.rotation = Points[CurrentZoom].rotation;
    }
    //движение камеры
    void CameraMove()
    {
        if (!game.gameIsPlay) { }
        else
        {
            if (Input.GetMouseButton(0))
            {
                float x = Input.mousePosition.x / Screen.width - 0.5f;
                float y = Input.mousePosition.y / Screen.height - 0.5f;

                if ((Mathf.Abs(x) > 0.35f) && (Mathf.Abs(y) < 0.2f))
                {
                    // Same edge rule as panning on z, but three times faster: x = 0.45 gives -15
                    // units per second.
                    float Vx = -Mathf.Sign(x) * (Mathf.Abs(x) - 0.35f) * 150f * Time.deltaTime;

                    transform.position += new Vector3(Vx, 0, 0);
                }
            }
        }
    }

    void BoundControll()
    {
        if (transform.position.x < xMin)
        {
            transform.position = new Vector3(xMin, transform.position.y, transform.position.z);
        }
        if (transform.position.x > xMax)
        {
            transform.position = new Vector3(xMax, transform.position.y, transform.position.z);
        }
    }

    /// <summary>
    /// Starts a shake, moves the falling ground particles to a random spot and restarts both
    /// timers.
    /// </summary>
    void StartShaking()
    {
        shakingStatus = ShakingStatus.shake;
        // Picks a random side, then 7 to 15 units from the camera on that side.
        float rx = (UnityEngine.Random.Range(0,2)*2 - 1)*UnityEngine.Random.Range(7.0f, 15.0f);
        fallingGroundParticles.transform.position = transform.position + new Vector3(rx, 13f, -UnityEngine.Random.Range(12.0f,20.0f));
        fallingGroundParticles.SetActive(true);
        shakingTimer = duration;
        // Resetting the cooldown here stops the random trigger from firing again during the 3 s
        // shake.
        shakingCooldownTimer = shakingCooldown;

    }

    void StopShaking()
    {
        shakingStatus = ShakingStatus.aftershake;
    }

    void ShakeIt()
    {
        if (shakingStatus == ShakingStatus.shake)
        {
            // Random jitter of at most amplitude*deltaTime per axis each frame.
            transform.position += new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * amplitude * Time.deltaTime;
            shakingTimer -= Time.deltaTime;
            if (shakingTimer <= 0)
            {
                StopShaking();
            }
        }
        else if(shakingStatus == ShakingStatus.aftershake)
        {
            // Settles back toward the current zoom preset but keeps x.
            Vector3 target = new Vector3(transform.position.x, Points[CurrentZoom].position.y, Points[CurrentZoom].position.z);
            transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime);
            // Snaps into place once within 0.2 units, since the Lerp alone only gets closer.
            if ((target - transform.position).sqrMagnitude < 0.04f)
            {
                transform.position = target;
                shakingStatus = ShakingStatus.breath;
            }
        }
        else if (shakingStatus == ShakingStatus.breath)
        {
            if (underDrugs)
            {
                // Drugged bobbing reaches about 3.4/4 = 0.85 units up and down.
                transform.position += Vector3.up * Mathf.Sin(Time.time*4.0f) * 3.4f * Time.deltaTime;
            }
            else
            {
                // Normal bobbing reaches about 0.2/2 = 0.1 units.
                transform.position += Vector3.up * Mathf.Sin(Time.time*2.0f) * 0.2f * Time.deltaTime;
            }
        }

        // The cooldown counts down in every state.
        shakingCooldownTimer -= Time.deltaTime;
        if (shakingCooldownTimer < 0)
        {
            // After each cooldown, a 25% chance starts a shake; otherwise it waits another full
            // cooldown.
            if (Random.Range(0.0f, 1.0f) < shakeProbability)
            {
                StartShaking();
            }
            else
            {
                shakingCooldownTimer = shakingCooldown;
            }
        }
    }

    private bool underDrugs = false;
    public void InjectDrugs()
    {
        underDrugs = true;
    }
}
