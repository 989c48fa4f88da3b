/*
 * Drives the tutorial step by step. Start puts this panel under Canvas at the screen center,
 * records StartArea and the main camera's pose and field of view, collects the Tut frames and
 * shows Tut_1. Each ShowTutorial call raises the step, plays a sound, shows only that step's frame
 * and then applies the step's scene changes. Step 3 restores the camera and enables the move
 * joystick, step 4 the rotate joystick, steps 6 to 8 switch through Camera1 and Camera2 and back,
 * and step 11 clears the tutorial objects.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class Tutorial_Scr : MonoBehaviour {

    private PlayerJoystick_Script joy_Script;
    private Vector3 startAreaPos;
    public int tut;
    private GameObject[] tutFrames;
    private Vector3 camPos;
    private Quaternion camRot;
    private float cam_Fov;

    private void Start () {
        joy_Script = GameObject.FindWithTag("Player").GetComponent<PlayerJoystick_Script>();

	    this.transform.SetParent (GameObject.Find("Canvas").transform, false);

	    this.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;

	    startAreaPos = GameObject.Find("StartArea").transform.position;

	    tut = 1;

	    // FindGameObjectsWithTag returns only active objects, so every Tut frame must be active
	    // when Start runs. Frames hidden later stay in this array.
	    tutFrames = GameObject.FindGameObjectsWithTag("Tut");

	    camPos = GameObject.Find("MainCamera").transform.position;
	    camRot = GameObject.Find("MainCamera").transform.rotation;
	    cam_Fov = GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView;

	    ShowHideTutorials(tut);
	}

    //This method manages all buttons which advance tutorial
	public void ShowTutorial() {
        //Add to tut level
		tut++;

	    // The final step plays the weapon-change sound instead of the button sound.
	    if (tut != 11) {
		    GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Btn_Aud1");
		} else if (tut == 11) {
		    GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("ChangeWeap");
		}

        //Show/Hide Tutorial Frames
	    ShowHideTutorials(tut);

        if (tut == 2) {
            GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().pauseButton.SetActive(true);

        } else if (tut == 3) {
		    // Puts the main camera back to the pose and field of view saved at Start, then hands
		    // control to the move joystick with normal time.
		    GameObject.Find("MainCamera").transform.position = camPos;
		    GameObject.Find("MainCamera").transform.rotation = camRot;
		    GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView = cam_Fov;
		    GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().Activate_Deactivate_CamButtons("Hide");
		    GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().pauseButton.SetActive(false);

            joy_Script.moveFrame.SetActive(true);
            joy_Script.moveHandle.SetActive(true);
            joy_Script.moveFrame.transform.position = joy_Script.moveHandleOriginalPosition;
            joy_Script.moveHandle.transform.position = joy_Script.moveHandleOriginalPosition;
            Time.timeScale = 1;
        } else if (tut == 4) {
            joy_Script.rotFrame.SetActive(true);
            joy_Script.rotHandle.SetActive(true);
            joy_Script.rotFrame.transform.position = joy_Script.rotHandleOriginalPosition;
            joy_Script.rotHandle.transform.position = joy_Script.rotHandleOriginalPosition;
		} else if (tut == 6) {
		    Vector3 newPos = GameObject.Find("MainPlayer").transform.position;
		    // Moves the player to StartArea's x and z, keeping its own height, and resets its
		    // rotation.
		    GameObject.Find("MainPlayer").transform.position = new Vector3(startAreaPos.x, newPos.y, startAreaPos.z);
		    GameObject.Find("MainPlayer").transform.rotation = Quaternion.identity;
		    GameObject.Find("LevelManager").GetComponent<Manager_Scr>().GUI_Display_State("Hide");
		    GameObject.Find("Camera1").GetComponent<Camera>().enabled = true;
		    GameObject.Find("MainCamera").GetComponent<Camera>().enabled = false;
		} else if (tut == 7) {
		    GameObject.Find("Camera2").GetComponent<Camera>().enabled = true;
		    GameObject.Find("Camera1").GetComponent<Camera>().enabled = false;
		} else if (tut == 8) {
		    GameObject.Find("MainCamera").GetComponent<Camera>().enabled = true;
		    GameObject.Find("Camera2").GetComponent<Camera>().enabled = false;
		    GameObject.Find("LevelManager").GetComponent<Manager_Scr>().GUI_Display_State("Show");
		} else if (tut == 11) {
		    Destroy(GameObject.Find("Ok_Button"));
		    Destroy(GameObject.Find("Tutorial_Bkg"));
		    // Bolts left stuck in walls during the tutorial carry the UsedBolt tag and are removed
		    // here.
		    GameObject[] bolt = GameObject.FindGameObjectsWithTag("UsedBolt");
		    for (int x = 0; x < bolt.Length; x++) {
		        Destroy(bolt[x]);
		    }
		    Destroy(GameObject.Find("TutorialDoor"));

            GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().pauseButton.SetActive(true);
        }

	}

    //Shows Specific Tutorial Frame
	void ShowHideTutorials(int _tut) {
	    foreach (GameObject frame in tutFrames) {
            string frameName = frame.name;
            // Only the frame named exactly "Tut_" plus the step number stays visible; a step with
            // no such frame hides them all.
            if (frameName == "Tut_" + _tut.ToString()) {
                frame.SetActive(true);
            } else {
                frame.SetActive(false);
            }
        }
	}
	
	public void ChangeScenes_SetUp() {
	    Time.timeScale = 1;

	    // The Tutorial key is created with an empty value only when it is missing; an existing
	    // value is left as it is.
	    if (!PlayerPrefs.HasKey("Tutorial")) {
	        PlayerPrefs.SetString("Tutorial", string.Empty);
		}

	    LoadingScene_Create();
	    SceneManager.LoadScene("CharacterSelect_Scene");
	}

    void CloseTutorial() {
        Time.timeScale = 1;
        LoadingScene_Create();
        SceneManager.LoadScene("Transition_Scene");
    }

    void LoadingScene_Create() {
        // Resources.Load takes a path under a Resources folder. The frame is placed under Canvas
        // at the screen center and made the last sibling, so it draws over the other UI.
        GameObject loadingScene = Instantiate(Resources.Load("1_CanvasResource/Loading_frame")) as GameObject;
        loadingScene.transform.SetParent(GameObject.Find("Canvas").transform, false);
        loadingScene.transform.SetAsLastSibling();
        loadingScene.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
    }

}
