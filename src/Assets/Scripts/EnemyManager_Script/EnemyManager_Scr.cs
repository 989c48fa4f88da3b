/*
 * Manages the pool of zombies placed in the scene. Start collects every active object tagged Zomb,
 * gives each the same NavMeshAgent speed and deactivates those past a per-scene limit. Each frame,
 * every active zombie within 30 units of ZDest is sent toward it and, within 25, has its legs
 * stepped by the Anim_Scr on LevelManager. A zombie farther away is handed to SpawnManager_Scr to
 * be placed again.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class EnemyManager_Scr : MonoBehaviour {

    public List<GameObject> zombs;
    private GameObject zDest;
    private float dist;
	private float animDist;
    private float zSpd;
	private Anim_Scr anim_Scr;

    public int maxZombLimit;

    private void Start() {
	    
	    //Initialize Variables
	    zombs = new List<GameObject>(GameObject.FindGameObjectsWithTag("Zomb"));
	    // ZDest is the shared navigation target. dist (30) is the range within which a zombie
	    // chases it, and animDist (25) is the smaller range within which its legs are animated.
	    zDest = GameObject.Find("ZDest");
	    dist = 30;
	    animDist = 25;
	    zSpd = 2;
	    // Leg animation is delegated to the Anim_Scr on the LevelManager object, so that object
	    // must exist when Start runs.
	    anim_Scr = GameObject.Find("LevelManager").GetComponent<Anim_Scr>();

	    //SetUp Max Zomb Limit
	    switch (SceneManager.GetActiveScene().name) {
	        // Tutorial_Scene allows one zombie, the City, Airport and Neighbour scenes allow 15,
	        // and every other listed scene allows 10. A scene not listed here keeps whatever
	        // maxZombLimit already held.
	        case "Tutorial_Scene":
	            maxZombLimit = 1;
	            break;
	        case "Alley":
	            maxZombLimit = 10;
	            break;
	        case "Prision":
	            maxZombLimit = 10;
	            break;
	        case "Bank":
	            maxZombLimit = 10;
	            break;
	        case "Bank_2":
	            maxZombLimit = 10;
	            break;
	        case "Car Park":
	            maxZombLimit = 10;
	            break;
	        case "Office":
	            maxZombLimit = 10;
	            break;
	        case "City":
	            maxZombLimit = 15;
	            break;
	        case "City_2":
	            maxZombLimit = 15;
	            break;
	        case "Ghetto":
	            maxZombLimit = 10;
	            break;
	        case "Ghetto_2":
	            maxZombLimit = 10;
	            break;
	        case "Ghetto_3":
	            maxZombLimit = 10;
	            break;
	        case "Ghetto_4":
	            maxZombLimit = 10;
	            break;
	        case "Ghetto_5":
	            maxZombLimit = 10;
	            break;
	        case "Ghetto_6":
	            maxZombLimit = 10;
	            break;
	        case "Ghetto_7":
	            maxZombLimit = 10;
	            break;
	        case "Hotel":
	            maxZombLimit = 10;
	            break;
	        case "Hotel_2":
	            maxZombLimit = 10;
	            break;
	        case "Hotel_3":
	            maxZombLimit = 10;
	            break;
	        case "Sewers":
	            maxZombLimit = 10;
	            break;
	        case "Town":
	            maxZombLimit = 10;
	            break;
	        case "Town_2":
	            maxZombLimit = 10;
	            break;
	        case "Town_3":
	            maxZombLimit = 10;
	            break;
	        case "Town_4":
	            maxZombLimit = 10;
	            break;
	        case "Town_5":
	            maxZombLimit = 10;
	            break;
	        case "Airport":
	            maxZombLimit = 15;
	            break;
	        case "Airport_2":
	            maxZombLimit = 15;
	            break;
            case "Neighbour":
	            maxZombLimit = 15;
	            break;
	        case "Neighbour_2":
	            maxZombLimit = 15;
	            break;
	        case "Neighbour_3":
	            maxZombLimit = 15;
	            break;
	        case "Neighbour_4":
	            maxZombLimit = 15;
	            break;
	        case "LivingRoom_1":
	            maxZombLimit = 10;
	            break;
	        case "LivingRoom_2":
	            maxZombLimit = 10;
	            break;
	        case "LivingRoom_3":
	            maxZombLimit = 10;
	            break;
	        case "LivingRoom_4":
	            maxZombLimit = 10;
	            break;
	        case "LivingRoom_5":
	            maxZombLimit = 10;
	            break;
	        case "LivingRoom_6":
	            maxZombLimit = 10;
	            break;
	        case "LivingRoom_7":
	            maxZombLimit = 10;
	            break;
	        case "Subway_1":
	            maxZombLimit = 10;
	            break;
	        case "Bridge_1":
	            maxZombLimit = 10;
	            break;
	        case "Bar_1":
	            maxZombLimit = 10;
	            break;
	        case "MovieTheatre_1":
	            maxZombLimit = 10;
	            break;
	        case "Shower_1":
	            maxZombLimit = 10;
	            break;
	        case "TeaHouse_1":
	            maxZombLimit = 10;
	            break;
	    }

	    //Set Up Zomb Speed & SetActive(false) to maIn Zomblimit
	    SetUp_ZombiesAtStart();
	}

    private void Update() {
		MoveZombs();
    }
    
    private void SetUp_ZombiesAtStart() {
        //Set All Zombs Speed
        foreach (GameObject zom in zombs) {
            // Every collected zombie gets the agent speed of 2, active or not, so one activated
            // later already has it.
            zom.GetComponent<NavMeshAgent>().speed = zSpd;
        }

        //Disable Some Zombs
        int zomCount = zombs.Count;
        // Deactivates from the end of the list down to index maxZombLimit. With 14 zombies and a
        // limit of 10, indices 13 to 10 are disabled and 0 to 9 stay active; with 10 or fewer,
        // nothing is disabled.
        for (int x = zomCount - 1; x > maxZombLimit - 1; x--) {
           zombs[x].SetActive(false);
        }
    }

    void MoveZombs() {
        foreach (var zom in zombs) {
            // Inactive zombies get no steering, animation or respawn.
            if (zom.activeSelf) {
                float distToGo = Vector3.Distance(zom.transform.position, zDest.transform.position);

                //If Dist Enough Normal walking
                if (distToGo < dist) {
                    // A zombie whose agent has been disabled, such as one just shot, gets no
                    // destination, but the leg animation below still runs for it.
                    if (zom.GetComponent<NavMeshAgent>().enabled) {
                        zom.GetComponent<NavMeshAgent>().destination = zDest.transform.position;
                    }

                    //If Dist Enough To Set Anim
                    if (distToGo < animDist) {
                        anim_Scr.MoveLegs(zom.transform.Find("Hip"));
                    }
                }
                //Too far away: respawn
                else {
                    // A zombie 30 or more units from ZDest is passed to
                    // SpawnManager_Scr.FindSpawnArea; the spawner object is looked up by name on
                    // every such call.
                    GameObject.Find("Z_SpawnAreas").GetComponent<SpawnManager_Scr>().FindSpawnArea(zom);
                }
            }
        }
    }

}
