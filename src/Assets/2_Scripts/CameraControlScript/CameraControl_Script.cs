/*
 * Makes the camera follow the player at a stored offset and turns touches on screen buttons into
 * zooming, orbiting and pausing. Zoom keeps the field of view between 10 and 17 degrees, and
 * orbiting rotates the camera about the player. Both steps freeze Time.timeScale and advance by
 * unscaled time. The pause button toggles the camera button panel, the time scale and the player's
 * joysticks. The shared state is distanceToPlayer: it is captured at start, again when a rotate
 * touch ends or leaves its button, and on Hide. LateUpdate applies it only while the player is
 * moving, so a new orbit angle lasts only if the offset is refreshed first.
 */
using UnityEngine;

public class CameraControl_Script : MonoBehaviour {

    /// <summary>
    /// Divisor on zoom and rotate speeds. Start sets it to 1; a value of 2 would halve both speeds.
    /// </summary>
    public float t_Scale;

    public GameObject player;
    /// <summary>
    /// Vector from camera to player. LateUpdate places the camera at player position minus this
    /// vector.
    /// </summary>
    public Vector3 distanceToPlayer;
    

    GameObject zoomIn;
    GUITexture zoomInTexture;

    GameObject zoomOut;
    GUITexture zoomOutTexture;

    /// <summary>
    /// Zoom limits and zoom speed are in field-of-view degrees; rotateSpd is degrees of orbit per
    /// second.
    /// </summary>
    float zoom_In_Max;
    float zoom_Out_Max;
    float zoom_Spd;
    float rotateSpd;

    GameObject camLeft;
    GUITexture camLeftTexture;

    GameObject camRight;
    GUITexture camRightTexture;

    public GameObject camButtons;

    public GameObject pauseButton;
    GUITexture pauseTexture;

    Vector3 StartPos;
    Vector3 HidePos;

    AudioEffects_Scr audioEffects_Scr;

    /// <summary>
    /// Set while a rotate button is held, so the drag-off checks below know to re-capture the
    /// offset.
    /// </summary>
    bool rotLeft_;
    bool rotRight_;

    // Use this for initialization
    void Start () {
        t_Scale = 1;

        player = GameObject.FindGameObjectWithTag("Player");
        // Captures the offset the scene starts with, so following keeps this framing.
        distanceToPlayer = player.transform.position - transform.position;

        zoomIn = GameObject.Find("ZoomIn");
        zoomInTexture = zoomIn.GetComponent<GUITexture>();
        
        zoomOut = GameObject.Find("ZoomOut");
        zoomOutTexture = zoomOut.GetComponent<GUITexture>();

        zoom_In_Max = 10.0f;
        zoom_Out_Max = 17.0f;
        zoom_Spd = 30.0f;
        rotateSpd = 90.0f;

        camLeft = GameObject.Find("Cam_Left");
        camLeftTexture = camLeft.GetComponent<GUITexture>();

        camRight = GameObject.Find("Cam_Right");
        camRightTexture = camRight.GetComponent<GUITexture>();

        camButtons = GameObject.Find("CamButtons");

        pauseButton = GameObject.Find("PauseButton");
        pauseTexture = GameObject.Find("PauseButton").GetComponent<GUITexture>();

        // The panel's shown position and its off-screen position, swapped by
        // Activate_Deactivate_CamButtons.
        StartPos = camButtons.transform.position;
        HidePos = GameObject.Find("Hide_Pos").transform.position;

        audioEffects_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();

        rotLeft_ = false;
        rotRight_ = false;

        //Fix bug on scene changes
        transform.parent = null;

        // Hide also re-captures distanceToPlayer before the first frame.
        Activate_Deactivate_CamButtons("Hide");
        LookAtPlayer();

        pauseButton.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        //Limit zoom to prevent bugs when player not moving
        if (Input.touches.Length > 0 && player.GetComponent<PlayerJoystick_Script>().isRotating == false){

            // Runs only when the player's isRotating is false. Every touch is tested against every
            // button, so two fingers can act on two buttons in one frame.
            for (int i = 0; i < Input.touchCount; ++i) {

                //Touch ZommIn Button
                if (zoomInTexture.HitTest(Input.GetTouch(i).position))  {

                    // Sound plays in any touch phase over a zoom button, even when the zoom is
                    // already at its limit.
                    PlayRotateAudio();
                    
                    // Only held phases zoom; Ended and Canceled do nothing.
                    if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved) {
                        // The check comes before the step, so the last step can go slightly past
                        // 10. At 30 deg/s, 0.02 s frames and t_Scale 1, each frame removes 0.6
                        // degrees, so 17 down to 10 takes about 12 frames.
                        if (GetComponent<Camera>().fieldOfView > zoom_In_Max) {

                            //Reset Player move and deactivate movebuttons during zoom
                            player.GetComponent<PlayerJoystick_Script>().ResetMoving();

                            // Unscaled time is used because the game is frozen here;
                            // Time.deltaTime would be zero once timeScale is 0.
                            GetComponent<Camera>().fieldOfView -= zoom_Spd * Time.unscaledDeltaTime / t_Scale;
                            LookAtPlayer();

                            //Pause game while taping on buttons
                            if (Time.timeScale != 0){
                                // Nothing in the zoom or rotate handling restores the time scale;
                                // only the pause button's Hide path or Manager_Scr sets it back to
                                // 1.
                                Time.timeScale = 0;
                            }
                        }
                    }
                }

                //Touch ZoomOut Button
                if (zoomOutTexture.HitTest(Input.GetTouch(i).position)) {

                    PlayRotateAudio();

                    if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved) {
                        if (GetComponent<Camera>().fieldOfView < zoom_Out_Max) {

                            //Reset Player move and deactivate movebuttons during zoom
                            player.GetComponent<PlayerJoystick_Script>().ResetMoving();

                            GetComponent<Camera>().fieldOfView += zoom_Spd * Time.unscaledDeltaTime / t_Scale;
                            LookAtPlayer();

                            //Pause game while taping on buttons
                            if (Time.timeScale != 0) {
                                Time.timeScale = 0;
                            }
                        }
                    }
                }

                //Touch Rotate Left Button
                if (camLeftTexture.HitTest(Input.GetTouch(i).position)) {
                    
                    if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved){

                        PlayRotateAudio();

                        LookAtPlayer();
                        // At 90 deg/s and t_Scale 1, a full orbit takes 4 seconds of holding. The
                        // offset is not updated here, so the orbit lasts only until LateUpdate
                        // moves the camera again.
                        transform.RotateAround(player.transform.position, Vector3.up, rotateSpd * Time.unscaledDeltaTime / t_Scale);

                        //Pause game while taping on buttons
                        if (Time.timeScale != 0) {
                            Time.timeScale = 0;
                        }

                        rotLeft_ = true;

                    }

                    // On release the new offset is stored, so following keeps the angle the player
                    // chose.
                    if (Input.GetTouch(i).phase == TouchPhase.Ended){

                        distanceToPlayer = player.transform.position - transform.position;
                        LookAtPlayer();

                        rotLeft_ = false;
                    }
                }

                //Touch Rotate Right Button
                if (camRightTexture.HitTest(Input.GetTouch(i).position)) {
                    if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved) {

                        PlayRotateAudio();

                        LookAtPlayer();
                        // Vector3.down as the axis orbits the opposite way to the left button.
                        transform.RotateAround(player.transform.position, Vector3.down, rotateSpd * Time.unscaledDeltaTime / t_Scale);

                        //Pause game while taping on buttons
                        if (Time.timeScale != 0) {
                            Time.timeScale = 0;
                        }

                        rotRight_ = true;
                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Ended) {

                        distanceToPlayer = player.transform.position - transform.position;
                        LookAtPlayer();

                        rotRight_ = false;
                    }
                }

                //Fix camera when drag outside rotate right button while rotating
                if (!camRightTexture.HitTest(Input.GetTouch(i).position) && rotRight_ == true) {

                    // Any touch this frame that is outside the button ends the rotate state and
                    // stores the current offset.
                    rotRight_ = false;

                    distanceToPlayer = player.transform.position - transform.position;
                    LookAtPlayer();

                    
                }

                //Fix camera when drag outside rotate left button while rotating
                if (!camLeftTexture.HitTest(Input.GetTouch(i).position) && rotLeft_ == true) {

                    rotLeft_ = false;

                    distanceToPlayer = player.transform.position - transform.position;
                    LookAtPlayer();
                }

                //Touch Pause/Start Button
                if(pauseTexture.HitTest(Input.GetTouch(i).position)){

                    // Only Began toggles, so a held finger does not flip the pause state every
                    // frame.
                    if(Input.GetTouch(i).phase == TouchPhase.Began){
                        // The panel's active state decides the direction: visible means resume,
                        // hidden means pause.
                        if (camButtons.activeSelf) {
                            Time.timeScale = 1;
                            Activate_Deactivate_CamButtons("Hide");

                            // Joysticks are left as they are while an object named TutorialDoor
                            // exists.
                            if (!GameObject.Find("TutorialDoor")){
                                GameObject.FindWithTag("Player").GetComponent<PlayerJoystick_Script>().Activate_Joysticks();
                            }
                            // Return ends Update, so the remaining touches are not handled this
                            // frame.
                            return;

                        } else if (!camButtons.activeSelf) {
                            Time.timeScale = 0;
                            Activate_Deactivate_CamButtons("Show");

                            if (!GameObject.Find("TutorialDoor")) {
                                GameObject.FindWithTag("Player").GetComponent<PlayerJoystick_Script>().Deactivate_Joysticks();
                            }
                            return;
                        }                        
                    }  
                }
            }
        }
    }

    void PlayRotateAudio(){
        
        if (!audioEffects_Scr.isPlayingAudio()){
            audioEffects_Scr.PlayEffect("CameraRotate");
        }
    }
   
    //Follow the player
    void LateUpdate() {

        //Update only when player moving
        if (player.GetComponent<PlayerJoystick_Script>().isMoving == true) {
            // While the player is still, the camera stays wherever zoom or orbit left it.
            transform.position = player.transform.position - distanceToPlayer;
        }
    }

    public void LookAtPlayer() {
        transform.LookAt(player.transform);
    }

    /// <summary>
    /// Accepts "Hide" or "Show"; any other string changes nothing. Hide stores the current offset
    /// before moving the panel to HidePos.
    /// </summary>
    public void Activate_Deactivate_CamButtons(string _state){

        if (_state == "Hide"){

            distanceToPlayer = player.transform.position - transform.position;

            camButtons.transform.position = HidePos;
            camButtons.SetActive(false);
            
        } else if (_state == "Show"){

            camButtons.transform.position = StartPos;
            camButtons.SetActive(true);
        }

    }

    public void Deactivate_Zoom(){

        // Disables both zoom button objects; Activate_Zoom re-enables them.
        zoomIn.SetActive(false);
        zoomOut.SetActive(false);
    }

    public void Activate_Zoom(){

        zoomIn.SetActive(true);
        zoomOut.SetActive(true);
    }
}
