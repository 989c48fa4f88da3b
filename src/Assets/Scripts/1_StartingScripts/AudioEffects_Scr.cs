/*
 * Plays sound effects by key from the AudioSource components on one GameObject. Start binds ten
 * sources by position and then plays a start sound chosen by the active scene's name. Other
 * scripts find this object and call PlayEffect.
 */
using UnityEngine;

public class AudioEffects_Scr : MonoBehaviour 
{
	public AudioSource cameraRotate, blop, wallHit, glassShatter, boing, correctAudio, bell, btn_Aud1, elect, changeWeap;
	// Use this for initialization
	void Start () 
	{
		AudioSource[] sources;
		// GetComponents returns sources in the object's component order, so each field depends on
		// that order; fewer than ten sources throws here.
		sources = GetComponents<AudioSource> ();
		cameraRotate = sources [0];
		blop = sources [1];
		wallHit = sources [2];
		glassShatter = sources [3];
		boing = sources [4];
		correctAudio = sources [5];
		bell = sources [6];
		btn_Aud1 = sources [7];
		elect = sources [8];
		changeWeap = sources [9];

		PlayAt_Start ();
	}
	
	public void PlayEffect (string effectType) 
	{
		// A key that matches no case plays nothing.
		switch(effectType)
		{
		case "CameraRotate":
			cameraRotate.Play ();
			break;
		case "BlopSound":
			blop.Play ();
			break;
		case "WallHit":
			wallHit.Play();
			break;
		case "GlassBreak":
			glassShatter.Play();
			break;
		case "Boing":
			boing.Play();
			break;
		case "Correct":
			correctAudio.Play();
			break;
		case "Bell":
			bell.Play();
			break;
		case "Btn_Aud1":
			btn_Aud1.Play();
			break;
		case "Electric":
			elect.Play();
			break;
		case "ChangeWeap":
			changeWeap.Play();
			break;
		}
	}

	private void PlayAt_Start()
	{
		// Scenes not listed get no start sound; YouWon_Scene and Video_Scene both play Correct.
		switch (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name) 
		{
		case "MainMenu":
			PlayEffect ("BlopSound");
			break;
		case "Bet_Scene":
			PlayEffect ("Btn_Aud1");
			break;
		case "YouWon_Scene":
			PlayEffect ("Correct");
			break;
		case "Video_Scene":
			PlayEffect ("Correct");
			break;
		case "CharacterSelect_Scene":
			PlayEffect ("BlopSound");
			break;
		}
	}

	public bool isPlayingAudio()
	{
		// Only the camera-rotate source is checked, so other effects still playing give false.
		if (cameraRotate.isPlaying)
			return true;
		else
			return false;
	}

}
