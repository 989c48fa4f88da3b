/*
 * Sets canShowAd true after a delay; Start_Timer clears it and restarts the wait, on an object
 * kept across scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ad_Timer_Scr : MonoBehaviour
{
	public bool canShowAd;

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
		canShowAd = false;
		Start_Timer ();
	}

	public void Start_Timer()
	{
		canShowAd = false;
		StartCoroutine (Start_AdTimer ());
	}

	public IEnumerator Start_AdTimer()
	{
		// The wait is 6000 times this frame's deltaTime; at 0.02 s per frame that is 120 seconds.
		yield return new WaitForSeconds (100 * 60 * Time.deltaTime);
		canShowAd = true;
	}


}
