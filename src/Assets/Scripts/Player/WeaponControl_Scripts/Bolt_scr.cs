/*
 * Resolves what a fired bolt does on a trigger hit. On a Solid object it stops, turns off its
 * collider and this script, becomes UsedBolt and plays a hit sound. On a zombie while it is still
 * tagged Bolt, it clones the zombie into a physics-driven DeadZomb corpse and lodges itself in it.
 * It may drop gold, adds blood, knocks the corpse at random and returns the original zombie to the
 * spawner. Hitting a corpse pins the bolt to it and shoves it.
 */
using UnityEngine;
using UnityEngine.AI;

public class Bolt_scr : MonoBehaviour {
    
    private void OnTriggerEnter(Collider other) {
        //If hit wall
        if (other.tag == "Solid") {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            tag = "UsedBolt";
            
            CreateSmoke(other.transform);

            gameObject.GetComponent<Bolt_scr>().enabled = false;

		    GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("WallHit");

            if (name == "Destroy") {
                Destroy(gameObject);
            }
        
        }

        if (other.tag == "Zomb") {
            // Only a bolt still tagged Bolt kills. Setting the tag to Untagged below stops it from
            // killing again, and a bolt already stuck in a wall (UsedBolt) never kills.
            if (tag == "Bolt") {
                gameObject.GetComponent<BoxCollider>().enabled = false;

                // Smoke is made before the tag becomes Untagged, because CreateSmoke emits nothing
                // for an Untagged bolt.
                CreateSmoke(other.transform);

                tag = "Untagged";

                other.GetComponent<NavMeshAgent>().enabled = false;

                //Create Dead Zomb
                GameObject deadZomb = Instantiate(other.gameObject);
                deadZomb.tag = "DeadZomb";
                deadZomb.GetComponent<NavMeshAgent>().enabled = false;
                deadZomb.AddComponent<Rigidbody>();
                deadZomb.GetComponent<Rigidbody>().useGravity = true;
                deadZomb.GetComponent<Collider>().isTrigger = false;
                deadZomb.GetComponent<Rigidbody>().mass = 0.01f;
                deadZomb.transform.SetPositionAndRotation(other.gameObject.transform.position, other.gameObject.transform.rotation);


                GetComponent<Rigidbody>().velocity = Vector3.zero;
                // With its rigidbody removed, the bolt simply follows the corpse it is parented to
                // and keeps its world pose.
                Destroy(GetComponent<Rigidbody>());
                transform.SetParent(deadZomb.transform, true);

                //Create Loot
                int loot_Ch = Random.Range(0, 3);
                if (loot_Ch == 2) {
                    GameObject gold = Instantiate(GameObject.Find("LootGold"));
                    gold.transform.position = deadZomb.transform.Find("Shad").transform.position;
                    gold.name = "GoldlootClone";
                    // Lifetimes scale with frame time. At 60 fps and timeScale 1, 300 × (1/60)
                    // gives about 5 s for the gold, 600 gives 10 s for the corpse and 100 about
                    // 1.7 s for the blood.
                    Destroy(gold, 300.0f * Time.deltaTime / Time.timeScale);
                }

                Destroy(deadZomb.transform.Find("Shad").gameObject);
                Destroy(deadZomb, 600.0f * Time.deltaTime / Time.timeScale);

                GameObject bloodPart = GameObject.Find("BloodPart");
                GameObject newBlood = Instantiate(bloodPart, transform.position,  Quaternion.LookRotation(-transform.up));
                newBlood.transform.SetParent(deadZomb.transform, true);
                Destroy(newBlood, 100.0f * Time.deltaTime / Time.timeScale);

                // There are seven equally likely outcomes. 0 to 3 spin the corpse about the bolt's
                // up or right axis, 4 and 5 push it along the bolt's −forward, and 6 pushes it and
                // adds a roll in either direction.
                int rb_Ch = Random.Range(0, 7);
                float impact = 5f;
                if (rb_Ch == 0) {
                    deadZomb.GetComponent<Rigidbody>().AddTorque(-transform.up * impact);
                } else if (rb_Ch == 1) {
                    deadZomb.GetComponent<Rigidbody>().AddTorque(transform.up * impact);
                } else if (rb_Ch == 2) {
                    deadZomb.GetComponent<Rigidbody>().AddTorque(-transform.right * impact);
                } else if (rb_Ch == 3) {
                    deadZomb.GetComponent<Rigidbody>().AddTorque(transform.right*impact);
                } else if (rb_Ch == 4) {
                    deadZomb.GetComponent<Rigidbody>().velocity = -transform.forward * impact;
                } else if (rb_Ch == 5) {
                    deadZomb.GetComponent<Rigidbody>().velocity = -transform.forward * impact;

                } else if (rb_Ch == 6) {
                    int rb_Ch2 = Random.Range(0, 2);

                    deadZomb.GetComponent<Rigidbody>().velocity = -transform.forward * impact;
                    if (rb_Ch2 == 0) {
                        deadZomb.GetComponent<Rigidbody>().AddTorque(-transform.forward * impact);
                    } else if (rb_Ch2 == 1) {
                        deadZomb.GetComponent<Rigidbody>().AddTorque(transform.forward * impact);
                    }
                }

                gameObject.GetComponent<Bolt_scr>().enabled = false;

                // The original zombie, its agent still disabled, goes back to SpawnManager_Scr
                // while the clone stays as the corpse.
                GameObject.Find("Z_SpawnAreas").GetComponent<SpawnManager_Scr>().FindSpawnArea(other.gameObject);

                GameObject.Find("Audio_Hurt").GetComponent<AudioHurt_Scr>().PlayHurt();

                GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("WallHit");

                //Destroy object
                if (name == "Destroy") {
                    Destroy(gameObject);
                }

            }
        } else if (other.tag == "DeadZomb") {
            // Destroy is deferred to the end of the frame, so for a bolt named Destroy the lines
            // after it still run in this call.
            gameObject.GetComponent<BoxCollider>().enabled = false;

            CreateSmoke(other.transform);

            if (name == "Destroy") {
                Destroy(gameObject);
            }

            tag = "Untagged";
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            Destroy(GetComponent<Rigidbody>());
            transform.SetParent(other.transform, true);
            other.GetComponent<Rigidbody>().velocity = -transform.forward * 10;
        }

    }

    /// <summary>
    /// A single shared SmokePart emitter serves every hit. It is moved onto the target, emits one
    /// particle and is put back where it was.
    /// </summary>
    void CreateSmoke(Transform _oth) {
        if (tag != "Untagged") {
            GameObject smPart = GameObject.Find("SmokePart");
            Vector3 tempPos = smPart.transform.position;
            smPart.transform.position = _oth.position;
            ParticleSystem smoke = smPart.GetComponent<ParticleSystem>();
            smoke.Emit(1);
            smPart.transform.position = tempPos;
        }
    }

}
