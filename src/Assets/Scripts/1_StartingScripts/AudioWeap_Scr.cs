/*
 * Maps weapon names to four AudioSources, which Start binds by component order, so several weapons
 * share one sound.
 */
using UnityEngine;

public class AudioWeap_Scr : MonoBehaviour 
{
	AudioSource handgun_Shot, shotgun_Shot, katana_Slash, crossbow;

	// Use this for initialization
	void Start () {
		AudioSource[] sources;
		sources = GetComponents<AudioSource> ();
		handgun_Shot = sources [0];
		shotgun_Shot = sources [1];
		katana_Slash = sources [2];
		crossbow = sources [3];
	}
	
	public void PlayWeapSound (string weapType) {
		// Magnum and Shotgun share the shotgun source; Knife, Katana, Axe and Machete share the
		// slash source; unknown names play nothing.
		switch (weapType) 
		{
		case "Handgun":
			handgun_Shot.Play ();
			break;
		case "Magnum":
			shotgun_Shot.Play ();
			break;
		case "Shotgun":
			shotgun_Shot.Play ();
			break;
		case "Knife":
			katana_Slash.Play ();
			break;
		case "Katana":
			katana_Slash.Play ();
			break;
		case "Axe":
			katana_Slash.Play ();
			break;
		case "Machete":
			katana_Slash.Play ();
			break;
		case "Crossbow":
			crossbow.Play ();
			break;
		}
	}
}
