/*
 * Restores normal time speed and loads MainMenu after 100 frames' worth of deltaTime, about 1.7 s
 * at 60 fps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash_Scr : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1f;
		Invoke ("GoToMainMenu", 100f * Time.deltaTime);
	}

	public void GoToMainMenu()
	{
		SceneManager.LoadScene ("MainMenu");
	}
}
