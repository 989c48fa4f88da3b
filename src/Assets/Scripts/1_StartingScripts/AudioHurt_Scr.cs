/*
 * Plays one of two hurt sounds from the object's first two AudioSources; Random.Range(0, 2)
 * excludes 2, so each call picks 0 or 1 evenly.
 */
using UnityEngine;

public class AudioHurt_Scr : MonoBehaviour
{
	AudioSource hurt_1, hurt_2;
	// Use this for initialization
	void Start () 
	{
		AudioSource[] sources;
		sources = GetComponents<AudioSource> ();
		hurt_1 = sources [0];
		hurt_2 = sources [1];
	}
	
	public void PlayHurt () 
	{
		switch(Random.Range(0, 2))
		{
		case 0:
			hurt_1.Play ();
			break;
		case 1:
			hurt_2.Play ();
			break;
		}
	}
}
