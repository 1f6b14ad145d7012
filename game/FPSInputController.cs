using UnityEngine;

[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{
    private GunHanddle gunHanddle;
    // A reference to the FPSMotor its controlling
    private FPSController FPSmotor;

    public float TouchSensMult = 0.05f; //Tune to touchpad dimensions and prefrences

    public float breath = 0.3f;
    // Touch stuff
    public TouchScreenVal touchMove;
    private TouchScreenVal touchAim;

    private TouchScreenVal touchShoot;

    private TouchScreenVal touchZoom;

    private Rect shootRect;
    public Texture shootTexture;

    private Rect zoomRect;
    public Texture zoomTexture;

    private bool showZoom;

    float waitTime;

    private void Start()
    {

        Application.targetFrameRate = 60;
        Screen.lockCursor = true;
        // Button rects are fractions of the screen. At 1000x500 the shoot button is 160x150 at
        // (830,260).
        zoomRect = new Rect(Screen.width * 0.87f, Screen.height * 0.27f, Screen.width * 0.11f, Screen.height * 0.2f);

        shootRect = new Rect(Screen.width * 0.83f, Screen.height * 0.52f, Screen.width * 0.16f, Screen.height * 0.3f);

        float edgeDist = 0.03f;

        float touchpadHight = 0.0f; //default 0.0f

        float touchpadRightEdge = 0.98f; //default 0.98f

        //Setup move touch area
        touchMove.Initial();

        // The aim area runs from 3% of screen width right of the move pad to 98% of screen width,
        // minus the shoot button width, at full height. At 1000 px wide with a 200 px pad: x=230,
        // width=980-230-160=590.
        touchAim = new TouchScreenVal(new Rect(touchMove.AreaTouch.width + Screen.width * edgeDist, Screen.height * (touchpadHight), Screen.width * touchpadRightEdge - (touchMove.AreaTouch.width + Screen.width * edgeDist) - shootRect.width, Screen.height));

        touchAim.singleTouch = true; //We want to makesure we only use a single finger for aiming!
        // Setup optional action touch area
        touchShoot = new TouchScreenVal(shootRect);
        touchZoom = new TouchScreenVal(zoomRect);
    }

    void Awake()
    {
        FPSmotor = GetComponent<FPSController>();
        gunHanddle = GetComponent<GunHanddle>();
    }


    // Update is called once per frame
    void Update()
    {
        Application.targetFrameRate = 60;
        if (Global.isPause || Global.isGameOver || Global.isSuccess || !Global.isGameStarted)
        {
            // While blocked, aim and move are zeroed every frame so the motor keeps no leftover
            // input.
            FPSmotor.Aim(Vector2.zero);
            FPSmotor.Move(Vector3.zero);
            waitTime = Time.time + 0.2f;
            return;
        }

        // Input stays ignored until 0.2 s after the last blocked frame, so a touch that ends a
        // pause or starts play is not read as aim or fire.
        if (waitTime > Time.time) return;
        Vector2 aimVector = touchAim.OnDragDirection(true);
        // Example: a drag of (10,4) becomes aim (0.5,-0.2) with the default 0.05 multiplier.
        FPSmotor.Aim(new Vector2(aimVector.x, -aimVector.y) * TouchSensMult);

        Vector2 dir = touchMove.OnTouchDirection(false);
        FPSmotor.Move(new Vector3(dir.x, 0, dir.y));

        if (touchShoot.OnTouchPress())
        {
            gunHanddle.Shoot();
        }
        // Zoom fires on release, while shooting fires on press.
        if (touchZoom.OnTouchRelease())
        {
            gunHanddle.Zoom();
        }
        FPSmotor.Holdbreath(breath);
    }

     void OnGUI()
    {
        // Buttons are hidden in exactly the states where Update ignores input.
        if (Global.isPause || Global.isGameOver || Global.isSuccess || !Global.isGameStarted)
        {
            return;
        }
        // Display the draw areas of the touchscreen stick on the screen
        touchMove.Draw();
        GUI.DrawTexture(shootRect, shootTexture);
        GUI.DrawTexture(zoomRect, zoomTexture);
    }
}
