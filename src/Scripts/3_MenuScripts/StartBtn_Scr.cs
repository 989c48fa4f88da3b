/*
 * On press, plays the Correct sound, shows the camera's pause button, tells Manager_Scr the game
 * started and then destroys this button.
 */
using UnityEngine;

public class StartBtn_Scr : MonoBehaviour
{
	
	public void StartGame () 
	{
		GameObject.Find ("Audio_Effects").GetComponent<AudioEffects_Scr> ().PlayEffect ("Correct");
		GameObject.Find ("MainCamera").GetComponent<CameraControl_Script> ().pauseButton.SetActive (true);
		GameObject.Find ("LevelManager").GetComponent<Manager_Scr> ().StartButton_Pressed ();
		Destroy(this.gameObject);
	}
}
