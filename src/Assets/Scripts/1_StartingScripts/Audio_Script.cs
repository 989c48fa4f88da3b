/*
 * Keeps a handgun-shot AudioSource alive across scene loads and plays it when asked for "Handgun".
 */
using UnityEngine;

public class Audio_Script : MonoBehaviour {
	
	AudioSource handgun_Shot;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this.gameObject);
		AudioSource[] sources;
		sources = GetComponents<AudioSource> ();
		handgun_Shot = sources [0];
	}
	
	public void PlayWeaponSound (string weapType) {
		// Any other weapon name is ignored.
		if (weapType == "Handgun") {
			Play_Handgun_Shot ();
		}
	}
	public void Play_Handgun_Shot(){
		handgun_Shot.Play ();
	}
}
