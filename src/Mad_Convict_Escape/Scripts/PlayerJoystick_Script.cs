/*
 * Drives the player from two on-screen touch joysticks. The move stick walks the player in the
 * stick's direction relative to the camera. The rotate stick turns the player to aim and fires a
 * bolt when the finger lifts off it. Awake swaps in the loaded character's body parts and sets the
 * projectile sprite, type and sound. Start looks up the joysticks, scene helpers and audio by
 * name, which every later method relies on. Each frame, Update turns touches into handle positions
 * and the isMoving and isRotating flags, and those flags decide whether the move and aim actions
 * run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerJoystick_Script : MonoBehaviour
{
    private float t_Scale;
    public string chosenPlyer;
    private string weapon;
    public Sprite crossbolt_1;
    public Sprite snakebolt_1;
    public Sprite bullet_1;
    public Sprite bullet_2;

    private string bull_Sound;
    private string bull_Type;

    private PlayerManager playermanager;
    private Anim_Scr anim_Scr;
    private CameraControl_Script cam_Script;
    private Effects_Scr effects_Scr;

    public GameObject moveFrame;
    public GameObject moveHandle;
    public Vector2 moveHandleOriginalPosition;
    [Header("MOVING BOOL")]
    public bool isMoving;


    public GameObject rotFrame;
    public GameObject rotHandle;
    public Vector2 rotHandleOriginalPosition;
    [Header("ROTATING BOOL")]
    public bool isRotating;

    [HideInInspector]
    public Vector3 playerPosition;
    [HideInInspector]
    public Quaternion playerRotation;
    private float screenHeight;
    private float screenWidth;

    [Header("SCREEN TOUCH COUNT")]
    public int ScreenTouchCount;

    [Space(10)]
    [Header("PLAYER SPEEDS")]
    public float minMoveSpeed;
    public float maxMoveSpeed;
    [Range(0f, 50f)]
    public float playerMoveSpeed;

    [Range(0f, 50f)]
    public float rotateSpeed;
    private int move_TouchPos;
    private int rot_TouchPos;

    private Vector3 HidePos;
    private AudioEffects_Scr audioEffects_Scr;
    private AudioWeap_Scr audioWeap_Scr;
    private GameObject redDirect;
    private GameObject goalArea;
    /// <summary>
    /// Play allowance mirrored in PlayerPrefs under "PlayAmnt"; AdTimer lowers it by one per call
    /// and never below zero.
    /// </summary>
    private int play_Amnt;
    /// <summary>
    /// The crossbow defaults set first stay in force unless the character is no longer "Apache"
    /// once Load has run.
    /// </summary>
    void Awake()
    {
        //default
        bull_Sound = "Crossbow";
        bull_Type = "Stick";
        chosenPlyer = "Apache";
        // The check below reads chosenPlyer after Load returns, so the body swap only happens if
        // that value is no longer "Apache".
        GameObject.Find("SaveLoad").GetComponent<SaveLoad_Scr>().Load();
        if (chosenPlyer != "Apache")
        {

            // Maps the character name to a weapon kind. A name not listed leaves weapon null, so
            // the bolt switch below matches nothing and the crossbow defaults stay.
            switch (chosenPlyer)
            {
                case ("Apache"):
                    weapon = "Crossbow";
                    break;
                case ("Mr HardCore"):
                    weapon = "Subgun";
                    break;
                case ("Ranger"):
                    weapon = "Handgun";
                    break;
                case ("Rogue"):
                    weapon = "Subgun";
                    break;
                case ("Angry Baldman"):
                    weapon = "Handgun";
                    break;

                case ("Marine"):
                    weapon = "Handgun";
                    break;
                case ("Biker"):
                    weapon = "Shotgun";
                    break;
                case ("Punk"):
                    weapon = "Subgun";
                    break;

                case ("Geek"):
                    weapon = "Subgun";
                    break;
                case ("Mr Trump"):
                    weapon = "Subgun";
                    break;
                case ("Beggar"):
                    weapon = "Subgun";
                    break;

                case ("Camper"):
                    weapon = "Subgun";
                    break;
                case ("Legend"):
                    weapon = "Subgun";
                    break;
                case ("Swat"):
                    weapon = "Subgun";
                    break;

                case ("Juggernaut"):
                    weapon = "Subgun";
                    break;
                case ("Veteran"):
                    weapon = "Subgun";
                    break;
                case ("Gamer"):
                    weapon = "Subgun";
                    break;

                case ("Angry Oldman"):
                    weapon = "Subgun";
                    break;
                case ("Gangster"):
                    weapon = "Subgun";
                    break;

                case ("WheelChair Warrior"):
                    weapon = "Subgun";
                    break;
                case ("Robot Cop"):
                    weapon = "Subgun";
                    break;
                case ("Scottish Guard"):
                    weapon = "Subgun";
                    break;

                case ("Shadow Warrior"):
                    weapon = "SnakeBow";
                    break;
            }
            //change bullet
            GameObject boltObj = GameObject.Find("Bolt");
            // The scene's "Bolt" object is the template that Fire clones for every shot, so the
            // sprite set here becomes the sprite of all projectiles.
            Vector3 boltSize = boltObj.transform.localScale;
            SpriteRenderer boltSpr = boltObj.GetComponent<SpriteRenderer>();
            switch (weapon)
            {
                // All three firearms share the "Destroy" type and the "Handgun" sound. Subgun uses
                // bullet_1, while Handgun and Shotgun use bullet_2.
                case "Subgun":
                    boltSpr.sprite = bullet_1;
                    bull_Type = "Destroy";
                    bull_Sound = "Handgun";
                    break;
                case "Handgun":
                    boltSpr.sprite = bullet_2;
                    bull_Type = "Destroy";
                    bull_Sound = "Handgun";
                    break;
                case "Shotgun":
                    boltSpr.sprite = bullet_2;
                    bull_Type = "Destroy";
                    bull_Sound = "Handgun";
                    break;
                case "Crossbow":
                    boltSpr.sprite = crossbolt_1;
                    bull_Type = "Stick";
                    bull_Sound = "Crossbow";
                    break;
                case "SnakeBow":
                    boltSpr.sprite = snakebolt_1;
                    bull_Type = "Stick";
                    bull_Sound = "Crossbow";
                    // Only the snake bolt changes scale: X becomes 0.52, while Y and Z keep the
                    // template's values.
                    boltSpr.transform.localScale = new Vector3(0.52f, boltSize.y, boltSize.z);
                    break;
            }
            //destroy main body parts
            GameObject playerHip = transform.Find("Hip").gameObject;
            GameObject playerArm = transform.Find("Arms").gameObject;
            GameObject PlayerHead = transform.Find("Head").gameObject;
            GameObject playerBody = transform.Find("Body").gameObject;

            // The default body's four parts are removed here and replaced below by the same-named
            // parts of the chosen prefab. Destroy takes effect at the end of the frame.
            Destroy(playerHip);
            Destroy(playerArm);
            Destroy(PlayerHead);
            Destroy(playerBody);

            //instantiate and attach
            GameObject go = Instantiate(Resources.Load("CharactersSelect/" + chosenPlyer)) as GameObject;
            // Instantiate appends "(Clone)" to the name, so renaming lets the lookup by the bare
            // character name on the next line find this object.
            go.name = chosenPlyer;
            //get chosenPlayer body parts
            GameObject newPlayer = GameObject.Find(chosenPlyer);
            newPlayer.transform.SetPositionAndRotation(transform.position, transform.rotation);

            GameObject nPlayerHip = newPlayer.transform.Find("Hip").gameObject;
            GameObject nPlayerArm = newPlayer.transform.Find("Arms").gameObject;
            GameObject nPlayerHead = newPlayer.transform.Find("Head").gameObject;
            GameObject nPlayerBody = newPlayer.transform.Find("Body").gameObject;

            // Passing true keeps each part's world pose, which already matches the player because
            // the prefab was moved onto the player's position and rotation first.
            nPlayerHip.transform.SetParent(this.gameObject.transform, true);
            nPlayerArm.transform.SetParent(this.gameObject.transform, true);
            nPlayerHead.transform.SetParent(this.gameObject.transform, true);
            nPlayerBody.transform.SetParent(this.gameObject.transform, true);

            // Only the emptied prefab shell is destroyed; its four parts now belong to this
            // object.
            Destroy(newPlayer);
        }
    }
    // Use this for initialization
    void Start()
    {
        // Time scale captured once here; RotPlayerAction divides its turn factor by it.
        t_Scale = Time.timeScale;
        playermanager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
        anim_Scr = GameObject.Find("LevelManager").GetComponent<Anim_Scr>();
        cam_Script = GameObject.Find("MainCamera").GetComponent<CameraControl_Script>();
        effects_Scr = GameObject.Find("LevelManager").GetComponent<Effects_Scr>();

        moveFrame = GameObject.Find("MoveFrame");
        moveHandle = GameObject.Find("MoveHandle");
        // The frames' start positions serve as the handles' rest positions, used by ResetMoving,
        // ResetRotating and Activate_Joysticks. They are stored as Vector2, so z comes back as 0.
        moveHandleOriginalPosition = moveFrame.transform.position;
        isMoving = false;

        rotFrame = GameObject.Find("RotFrame");
        rotHandle = GameObject.Find("RotHandle");
        rotHandleOriginalPosition = rotFrame.transform.position;
        isRotating = false;

        playerPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        playerRotation = Quaternion.identity;

        screenHeight = Screen.height;
        screenWidth = Screen.width;

        ScreenTouchCount = 0;

        // These assignments replace any Inspector values; playerMoveSpeed starts at the 5.0
        // minimum.
        minMoveSpeed = 5.0f;
        maxMoveSpeed = 11.0f;
        playerMoveSpeed = minMoveSpeed;

        rotateSpeed = 10.0f;

        move_TouchPos = 0;
        rot_TouchPos = 0;

        HidePos = GameObject.Find("Hide_Pos").transform.position;

        audioEffects_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();
        audioWeap_Scr = GameObject.Find("Audio_Weapons").GetComponent<AudioWeap_Scr>();

        redDirect = GameObject.Find("RedDirect");
        goalArea = GameObject.Find("GoalArea");
        //ad amount
        if (!PlayerPrefs.HasKey("PlayAmnt"))
        {
            // A first run stores an allowance of 5; later runs continue from the saved count.
            int AMNT = 5;
            PlayerPrefs.SetInt("PlayAmnt", AMNT);
            play_Amnt = AMNT;
        }
        else
        {
            play_Amnt = PlayerPrefs.GetInt("PlayAmnt");

        }
        //about the AD
        InvokeRepeating("AdTimer", 10.0f, 60.0f);

        GameObject.Find("LevelManager").GetComponent<Manager_Scr>().GUI_Display_State("Hide");

    }
    /// <summary>
    /// InvokeRepeating in Start calls this after 10 s and then every 60 s. Each call lowers the
    /// allowance by one and saves it; once it is zero, the next call cancels the repeat. From a
    /// fresh 5, the calls at 10, 70, 130, 190 and 250 s reach 0, and the call at 310 s stops the
    /// timer. A call does nothing while no LevelManager object is found.
    /// </summary>
    void AdTimer()
    {
        if (GameObject.Find("LevelManager") != null)
        {
            if (play_Amnt > 0)
            {
                play_Amnt -= 1;
                PlayerPrefs.SetInt("PlayAmnt", play_Amnt);
            }
            else if (play_Amnt <= 0)
            {
                play_Amnt = 0;
                CancelInvoke("AdTimer");
            }

        }
    }


    // Update is called once per frame
    void Update()
    {

        // With no finger down, only the move stick is released. The rotate stick is cleared
        // through ResetRotate_Wait after its touch ends.
        if (Input.touches.Length == 0)
        {
            if (isMoving)
            {
                ResetMoving();
            }
        }
        else if (Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Vector2 touchPos = Input.GetTouch(i).position;

                // HitTest checks the raw pixel position against the handle's GUITexture, so the
                // finger must be on the handle itself. Every touch is tested against both sticks.
                if (moveHandle.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
                        // A new touch on the move stick while aiming cancels the aim and any
                        // pending ResetRotate_Wait, so walking can steer the player again.
                        if (isRotating)
                        {
                            if (Input.GetTouch(i).phase == TouchPhase.Began)
                            {
                                ResetRotating();
                                StopAllCoroutines();
                            }
                        }

                        isMoving = true;
                        move_TouchPos = i;

                        // GUITexture positions are in viewport units, so pixels are divided by the
                        // screen size. A touch at (540, 960) on a 1080 × 1920 screen puts the
                        // handle at (0.5, 0.5).
                        moveHandle.transform.position = new Vector3(Input.GetTouch(i).position.x / screenWidth, Input.GetTouch(i).position.y / screenHeight, 0.0f);
                    }
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        ResetMoving();
                    }
                }

                if (rotHandle.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
                        isRotating = true;
                        rot_TouchPos = i;

                        rotHandle.transform.position = new Vector3(Input.GetTouch(i).position.x / screenWidth, Input.GetTouch(i).position.y / screenHeight, 0.0f);
                    }

                    // Lifting the finger fires at once with the current aim. ResetRotate_Wait then
                    // keeps isRotating true for about 0.17 s at 60 fps, so MovePlayerAction does
                    // not turn the player straight after the shot.
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        StopAllCoroutines();
                        StartCoroutine(ResetRotate_Wait());

                        Fire();
                    }
                }
            }
        }

        // Both actions run while their flags stay set, even on frames where no touch is over a
        // handle. A finger that slides off a handle therefore keeps the last handle position in
        // effect.
        if (isMoving)
        {
            MovePlayerAction(isMoving, move_TouchPos);

        }

        if (isRotating)
        {
            RotPlayerAction(isRotating, rot_TouchPos);

        }
        RedPoint_Direct();
    }
    /// <summary>
    /// Waits 10 × deltaTime of game time before clearing the aim. Update's StopAllCoroutines
    /// cancels it when the move stick is touched or another shot restarts it.
    /// </summary>
    IEnumerator ResetRotate_Wait()
    {
        yield return new WaitForSeconds(10.0f * Time.deltaTime);
        ResetRotating();
    }
    void RedPoint_Direct()
    {
        //look at goal
        Vector3 RedD = redDirect.transform.position;
        Vector3 goal = goalArea.transform.position;
        // The goal's height is replaced with the arrow's own, so the look direction is horizontal
        // and the arrow only turns about the vertical axis.
        var pos = new Vector3(goal.x, RedD.y, goal.z);
        Quaternion rot = Quaternion.LookRotation(pos - RedD);
        redDirect.transform.rotation = rot;
    }

    /////////////////////////////////////////////////

    public void Deactivate_Joysticks()
    {
        // Both sticks are disabled and parked at the Hide_Pos marker. Both flags are then cleared,
        // so no motion continues on the next Update.
        moveFrame.SetActive(false);
        moveHandle.SetActive(false);
        moveFrame.transform.position = HidePos;
        moveHandle.transform.position = HidePos;

        rotFrame.SetActive(false);
        rotHandle.SetActive(false);
        rotFrame.transform.position = HidePos;
        rotHandle.transform.position = HidePos;

        ResetMoving();
        ResetRotating();
    }
    /// <summary>
    /// Puts frames and handles back at the rest positions stored in Start; isMoving and isRotating
    /// are left as they are.
    /// </summary>
    public void Activate_Joysticks()
    {
        moveFrame.SetActive(true);
        moveHandle.SetActive(true);
        moveFrame.transform.position = moveHandleOriginalPosition;
        moveHandle.transform.position = moveHandleOriginalPosition;

        rotFrame.SetActive(true);
        rotHandle.SetActive(true);
        rotFrame.transform.position = rotHandleOriginalPosition;
        rotHandle.transform.position = rotHandleOriginalPosition;
    }
    //movingHandle
    public void ResetMoving()
    {
        // Clearing isMoving stops MovePlayerAction from the next Update. Returning the handle to
        // rest makes the stick offset read zero.
        isMoving = false;
        move_TouchPos = 0;

        if (moveHandle.transform.position != moveFrame.transform.position)
        {
            moveHandle.transform.position = moveHandleOriginalPosition;

        }

    }

    public void ResetRotating()
    {
        isRotating = false;
        rot_TouchPos = 0;

        if (rotHandle.transform.position != rotFrame.transform.position)
        {
            rotHandle.transform.position = rotHandleOriginalPosition;
        }
    }

    void MovePlayerAction(bool isMov, int move_i)
    {
        // The handle's offset from the frame centre, in viewport units, is the stick deflection;
        // only its direction is used, not its length.
        var joyMoveAxis = new Vector2(moveHandle.transform.position.x - moveFrame.transform.position.x, moveHandle.transform.position.y - moveFrame.transform.position.y);

        // Atan2(x, y) measures the angle clockwise from straight up. Pushing right gives Atan2(1,
        // 0) = π/2, or 90°, which is added to the camera's yaw so the stick works relative to the
        // camera.
        var joyMoveAngle = Mathf.Atan2(joyMoveAxis.x, joyMoveAxis.y);


        //player rotation start
        if (isRotating == false)
        {
            // While aiming, the player neither walks nor turns to the move stick. deltaTime /
            // timeScale is the unscaled frame time, so the push follows real time. The push uses
            // the facing from before the rotation below, so a new direction takes effect on the
            // next frame.
            GetComponent<Rigidbody>().AddForce(transform.forward * 300 * Time.deltaTime / Time.timeScale);

            GameObject cam = GameObject.Find("MainCamera");
            Vector3 camRot = cam.transform.eulerAngles;
            Quaternion rot = Quaternion.Euler(0, joyMoveAngle * Mathf.Rad2Deg + camRot.y, 0);
            transform.rotation = rot;
            anim_Scr.MoveLegs(transform.Find("Hip"));
        }

    }


    void RotPlayerAction(bool isRot, int rot_i)
    {
        if (rot_i >= 0)
        {
            Vector2 joyRotAxis = new Vector2(rotHandle.transform.position.x - rotFrame.transform.position.x, rotHandle.transform.position.y - rotFrame.transform.position.y);

            var joyRotAngle = Mathf.Atan2(joyRotAxis.x, joyRotAxis.y);

            GameObject cam = GameObject.Find("MainCamera");
            Vector3 camRot = cam.transform.eulerAngles;
            Quaternion rot = Quaternion.Euler(0, joyRotAngle * Mathf.Rad2Deg + camRot.y, 0);
            // With t_Scale 1 at 60 fps, the Lerp factor 150 × deltaTime / t_Scale is about 2.5.
            // Quaternion.Lerp clamps it to 1, so the player reaches the aim direction each frame.
            transform.rotation = Quaternion.Lerp(transform.rotation, rot, 150.0f * Time.deltaTime / t_Scale);


        }
    }

    ////
    public void Fire()
    {

        //Create the Bullet from the Bullet Prefab
        GameObject boltObject = GameObject.Find("Bolt");
        // Each shot clones the Bolt template, so it gets the sprite and scale Awake gave it. The
        // clone's name carries bull_Type, either "Stick" or "Destroy".
        var bullet_ = Instantiate(boltObject);
        bullet_.name = bull_Type;

        var bulletPos = GameObject.Find("BulletPoint").transform;
        bullet_.transform.SetPositionAndRotation(bulletPos.position, bulletPos.rotation);


        //Add Velocity to the bullet
        Rigidbody bltRgd = bullet_.AddComponent<Rigidbody>();
        // The clone gets its own Rigidbody without gravity and receives a single push along its
        // local up axis. With the default fixed step of 0.02 s, 20 × 0.02 / 0.02 gives about 20
        // units per second.
        bltRgd.useGravity = false;
        bltRgd.mass = 0.02f;
        bltRgd.AddForce(bullet_.transform.up * 20);

        // Bolt_scr is enabled on the clone only, and the clone is scheduled for destruction 10 s
        // after it is fired.
        bullet_.GetComponent<Bolt_scr>().enabled = true;
        //Destroy the bullet after 10 seconds
        Destroy(bullet_, 10.0f);
        audioWeap_Scr.PlayWeapSound(bull_Sound);

    }
    ////


}
