/*
 * Drives the main menu: starting the game, a refresh dialog that wipes saved progress, and a quit
 * dialog. HideShow shows a dialog by activating it, moving it to the screen center and disabling
 * every MenuBtns-tagged button. Hiding reverses all three steps. Start must run before any
 * handler, because the handlers use the objects it caches.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MainMenu_Scr : MonoBehaviour
{
	GameObject refreshFrame;
	GameObject refreshDoneFrame;
	GameObject quitFrameBtn;
	Vector3 screenCenterPos;
	Vector3 hidePos;
	GameObject[] _buttons;
	// Use this for initialization
	void Start()
	{
		// GameObject.Find and FindGameObjectsWithTag only see active objects, so the frames and
		// menu buttons must be active at scene start to be cached.
		refreshFrame = GameObject.Find ("RefreshFrame");
		refreshDoneFrame = GameObject.Find ("RefreshDoneFrame");
		quitFrameBtn = GameObject.Find ("QuitFrame");
		screenCenterPos = GameObject.Find ("ScreenCenter_Pos").transform.position;
		hidePos = GameObject.Find ("Hide_Pos").transform.position; 
		_buttons = GameObject.FindGameObjectsWithTag ("MenuBtns");

	}

	public void MainMenu_StartButton_Pressed()
	{
		LoadingScene_Create ();
		SceneManager.LoadScene ("CharacterSelect_Scene");
	}

	public void Refresh_Show(){
		GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Btn_Aud1");
		HideShow (refreshFrame, "Show");
	}
	public void RefreshTheGame(){
		
		GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate");
		// Deletes the save file and then every PlayerPrefs key, including the quick tutorial's
		// don't-show flag.
		if (File.Exists(Application.persistentDataPath + "/SystemsPart.prt"))
		{
			File.Delete (Application.persistentDataPath + "/SystemsPart.prt");
		}
		if (PlayerPrefs.HasKey ("ChosenMap")) {
			PlayerPrefs.DeleteKey ("ChosenMap");
		}
		PlayerPrefs.DeleteAll ();
		HideShow (refreshFrame, "Hide");
		HideShow (refreshDoneFrame, "Show");
	}

	public void DoneButton_Hide(){
		GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate");
		GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Btn_Aud1");
		HideShow (refreshDoneFrame, "Hide");
	}

	/// <summary>
	/// A state other than "Show" or "Hide" changes nothing.
	/// </summary>
	private void HideShow(GameObject _Btn, string _state)
	{
		if (_state == "Show") {
			_Btn.SetActive (true);
			_Btn.transform.position = screenCenterPos;
			for (int i = 0; i < _buttons.Length; i++) {
				_buttons [i].SetActive (false);
			}
		}else if (_state == "Hide") {
			_Btn.SetActive (false);
			_Btn.transform.position = hidePos;
			for (int i = 0; i < _buttons.Length; i++) {
				_buttons [i].SetActive (true);
			}
		}
	}

	public void Cancel_Btn_Pressed(){
		GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate");
		// The clicked cancel button is the selected UI object, and its direct parent is taken as
		// the frame to hide.
		GameObject _theBtn_Obj = EventSystem.current.currentSelectedGameObject;
		HideShow (_theBtn_Obj.transform.parent.gameObject, "Hide");
	}

	public void Quit_Btn_Pressed(){
		GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate");
		HideShow(quitFrameBtn, "Show");
	}

	public void Quit_Btn_OkayPressed(){
		HideShow(quitFrameBtn, "Hide");
		Application.Quit ();
	}

	private void LoadingScene_Create(){
		// The panel is parented to Canvas without keeping its world position, then made the last
		// sibling so it renders above the other UI while the scene loads.
		GameObject _thePanel_Obj = Instantiate (Resources.Load ("1_CanvasResource/Loading_frame"))as GameObject;
		_thePanel_Obj.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		_thePanel_Obj.transform.SetAsLastSibling();
		_thePanel_Obj.transform.position = GameObject.Find ("ScreenCenter_Pos").transform.position;
	}
}
