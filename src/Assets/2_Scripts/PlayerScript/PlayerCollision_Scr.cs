/*
 * Handles the player's trigger contacts. A Zomb costs 5 coins and is passed to SpawnManager_Scr
 * for respawning, and Loot gives 1 coin. GoalArea freezes play and shows a mission-complete panel.
 * Staying in a LootItem trigger shrinks a timer and lifts an item until the loot is collected.
 */
using UnityEngine;

public class PlayerCollision_Scr : MonoBehaviour {

    float t_scale;

    PlayerManager playerManager;
    AudioEffects_Scr audioEffects_Scr;

	void Start () {
        // Captured once; later time-scale changes do not alter the divisor used in OnTriggerStay.
        t_scale = Time.timeScale;

        playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
        audioEffects_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();
    }

    void OnTriggerEnter(Collider other){

        //Bitten by Zomb
        if (other.tag == "Zomb"){

            playerManager.PlayersCoins("Decrease", 5);

            //Spawn new Zomb
            GameObject spawnArea = GameObject.Find("Z_SpawnAreas");
            // The zombie's own object is passed, so that one is relocated.
            spawnArea.GetComponent<SpawnManager_Scr>().FindSpawnArea(other.gameObject);

            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Bell");
        }

        if (other.tag == "Loot"){

            Destroy(other.gameObject);
            playerManager.PlayersCoins("Increase", 1);
            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Electric");

        }

        // The panel is renamed playerWonClone, so a second entry finds it and skips. Entry is also
        // skipped while BittenByZombie_Image exists.
        if (other.tag == "GoalArea" && !GameObject.Find("BittenByZombie_Image") && !GameObject.Find("playerWonClone")){

            GameObject.Find("LevelManager").GetComponent<Manager_Scr>().GUI_Display_State("Hide");
            GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().Activate_Deactivate_CamButtons("Hide");
            GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().pauseButton.SetActive(false);

            Vector3 scr_center = new Vector3(Screen.width / 2, Screen.height / 2, 0.0f);
            GameObject wonPrefab = Instantiate(Resources.Load("1_CanvasResource/MissionAccomplished")) as GameObject;
            wonPrefab.name = "playerWonClone";
            wonPrefab.transform.SetParent(GameObject.Find("Canvas").transform, false);
            wonPrefab.transform.SetAsLastSibling();
            wonPrefab.transform.position = scr_center;
        }

    }

    void OnTriggerStay(Collider other){

        if(other.tag == "LootItem"){

            // The trigger's parent is the loot object. Its name chooses the reward and its
            // localScale x is the end size of the timer.
            GameObject lootObj = other.gameObject.transform.parent.gameObject;
            Vector3 lootObj_baseScale = lootObj.transform.localScale;
            string lootObj_lootName = lootObj.name;

            GameObject canvasTimerObj = other.transform.Find("LootTimer").gameObject;
            Vector3 scl_cvTimer = canvasTimerObj.transform.localScale;
            // 0.5 per second of scaled time. At 0.02 s frames and t_scale 1 this is 0.01 per call,
            // so shrinking from 1 to 0.5 takes about 50 calls. Only x and y shrink.
            float scl_val = 0.5f * Time.deltaTime / t_scale;
            Vector3 newScl_cvTimer = new Vector3(scl_cvTimer.x - scl_val, scl_cvTimer.y - scl_val, scl_cvTimer.z);

            if (canvasTimerObj.transform.localScale.x > lootObj_baseScale.x) {
                canvasTimerObj.transform.localScale = newScl_cvTimer;
            } else {
                Destroy(lootObj);

                // Only Loot_Chicken gives a coin; other names just play the sound.
                switch (lootObj_lootName) {
                    case ("Loot_Chicken"):
                        playerManager.PlayersCoins("Increase", 1);
                        break;
                }
                audioEffects_Scr.PlayEffect("BlopSound");
            }


            // Destroy takes effect at the end of the frame, so this lifting still runs in the call
            // that destroyed the loot.
            GameObject lootObj_ = other.transform.Find("LootItem").gameObject;
            Vector3 lootObj_Pos = lootObj_.transform.position;
            float val_ = 0.1f;

            // The item rises 0.1 per call, not scaled by time, until it is 5 units above the
            // trigger. It is then set to the loot's y plus 3 and PickUp plays.
            if (lootObj_Pos.y < other.transform.position.y + 5.0f){
                
                lootObj_.transform.position = new Vector3(lootObj_Pos.x, lootObj_Pos.y + val_, lootObj_Pos.z);
            } else {
                
                lootObj_.transform.position = new Vector3(lootObj_Pos.x, lootObj.transform.position.y + 3.0f, lootObj_Pos.z);
                audioEffects_Scr.PlayEffect("PickUp");

            }
        }
    }
}
