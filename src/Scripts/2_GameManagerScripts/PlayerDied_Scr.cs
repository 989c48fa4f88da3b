/*
 * Handles a player death the same way as mission completion but plays no sound. On Start it
 * disables EnemyManager_Scr, removes leftover clones and saves. PlayerDied_Pressed resets
 * timeScale and loads Video_Scene behind a loading panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerDied_Scr : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		//Stop Enemy Manager
		GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>().enabled = false;

		//Destroy all other Clones
		if (GameObject.Find ("PainClone") != null) {
			// Only the first PainClone and first coinMinus_Clone found by name are destroyed,
			// while Coin_Add objects are all destroyed by tag.
			Destroy (GameObject.Find ("PainClone"));
		}
		if (GameObject.Find ("coinAdd_Clone") != null) {
			GameObject[] _coinAddObjects = GameObject.FindGameObjectsWithTag ("Coin_Add");
			foreach (GameObject _coinAdd in _coinAddObjects) 
			{
				Destroy (_coinAdd);
			}
			_coinAddObjects = null;
		}
		if (GameObject.Find ("coinMinus_Clone") != null) {//coinMinus_Clone
			Destroy (GameObject.Find ("coinMinus_Clone"));
		}
		//Destroy all other Clones

		//Save data
		GameObject.Find("SaveLoad").GetComponent<SaveLoad_Scr>().Save();
	}

	public void PlayerDied_Pressed () 
	{
		// timeScale persists across scene loads, so it is reset before loading.
		Time.timeScale = 1;
		LoadingScene_Create();
		SceneManager.LoadScene("Video_Scene");
	}

	private void LoadingScene_Create(){
		GameObject _thePanel_Obj = Instantiate (Resources.Load ("1_CanvasResource/Loading_frame"))as GameObject;
		_thePanel_Obj.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		_thePanel_Obj.transform.SetAsLastSibling();
		_thePanel_Obj.transform.position = GameObject.Find ("ScreenCenter_Pos").transform.position;
	}
}
