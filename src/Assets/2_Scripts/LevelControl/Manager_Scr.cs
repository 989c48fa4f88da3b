/*
 * On scene awake, unless a TutorialManager object exists, it puts a start button at screen centre
 * on the Canvas. It also shows a quick tutorial frame unless the PlayerPrefs key is present.
 * GUI_Display_State switches between running and frozen play, and the start button's handler calls
 * it with "Show".
 */
using UnityEngine;

public class Manager_Scr : MonoBehaviour {
    
	void Awake () {
        if (!GameObject.Find ("TutorialManager")) {
                GameObject startButton = Instantiate (Resources.Load ("1_CanvasResource/Start_Btn")) as GameObject;
                startButton.transform.SetParent (GameObject.Find ("Canvas").transform, false);
                // Last sibling draws on top of the Canvas's other children.
                startButton.transform.SetAsLastSibling ();

                // Integer division: a 1080×1920 screen gives the point (540, 960).
                Vector3 scr_center = new Vector3 (Screen.width / 2, Screen.height / 2, 0.0f);
                startButton.transform.position = scr_center;

            // Only the key's presence is checked, not its stored value.
            if (!PlayerPrefs.HasKey ("DontShow_QuickMission")) {
                    GameObject quickTutorial = Instantiate (Resources.Load ("1_CanvasResource/QuickTutorial_frame")) as GameObject;
                    quickTutorial.transform.SetParent (GameObject.Find ("Canvas").transform, false);
                    quickTutorial.transform.SetAsLastSibling ();

                    quickTutorial.transform.position = GameObject.Find ("ScreenCenter_Pos").transform.position;
            }
        }
    }

    public void StartButton_Pressed(){
        GUI_Display_State("Show");
    }

    /// <summary>
    /// "Show" resumes time, hides the camera buttons and enables joysticks and status. "Hide"
    /// freezes time and disables them. Other strings do nothing.
    /// </summary>
    public void GUI_Display_State(string state){
        if (state == "Show") {
            Time.timeScale = 1;
            GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().Activate_Deactivate_CamButtons("Hide");
            GameObject.FindWithTag("Player").GetComponent<PlayerJoystick_Script>().Activate_Joysticks();
            GameObject.Find("PlayerManager").GetComponent<PlayerManager>().Activate_Deactivate_PlayerStatus_Info("Activate_Status");

        } else if (state == "Hide") {
            Time.timeScale = 0;
            GameObject.FindWithTag("Player").GetComponent<PlayerJoystick_Script>().Deactivate_Joysticks();
            GameObject.Find("PlayerManager").GetComponent<PlayerManager>().Activate_Deactivate_PlayerStatus_Info("Deactivate_Status");
        }
    }
}
