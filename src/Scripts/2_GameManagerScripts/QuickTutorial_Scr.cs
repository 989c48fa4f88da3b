/*
 * Toggles a don't-show setting for the quick tutorial, stored as the presence of a PlayerPrefs
 * key, and mirrors it by enabling or disabling the DontRemindImage image.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickTutorial_Scr : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey ("DontShow_QuickMission")) {
			GameObject.Find("DontRemindImage").GetComponent<Image>().enabled = false;
		}else if (PlayerPrefs.HasKey ("DontShow_QuickMission")){
			GameObject.Find("DontRemindImage").GetComponent<Image>().enabled = true;
		}
	}

	public void DontShow_QuickTutorial(){
		if (!PlayerPrefs.HasKey ("DontShow_QuickMission")) {
			// Only the key's existence matters, so an empty string is stored as its value.
			PlayerPrefs.SetString ("DontShow_QuickMission", string.Empty);
			GameObject.Find("DontRemindImage").GetComponent<Image>().enabled = true;
		}else if (PlayerPrefs.HasKey ("DontShow_QuickMission")){
			PlayerPrefs.DeleteKey ("DontShow_QuickMission");
			GameObject.Find("DontRemindImage").GetComponent<Image>().enabled = false;
		}
	}

	public void Close_QuickTutorial(){
		// Destroying the object removes the tutorial and leaves the setting unchanged.
		Destroy (this.gameObject);
	}
}
