/*
 * Each frame it sends the NavMeshAgent toward the NpcDest object and animates the Hip child's legs
 * through the level's Anim_Scr. This stops once the NPC is within 0.5 units.
 */
using UnityEngine;

public class Npc_Scr : MonoBehaviour {

    GameObject npcDest;
    Anim_Scr anim_Scr;
    float ply_Dist;

	// Use this for initialization
	void Start () {
        npcDest = GameObject.Find("NpcDest");
        anim_Scr = GameObject.Find("LevelManager").GetComponent<Anim_Scr>();

        ply_Dist = 0.5f;

        // The agent is enabled at start so the destination assignments in Update take effect.
        if (GetComponent<UnityEngine.AI.NavMeshAgent>().enabled == false){
            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        }

        // Removes the child NpcMarker when play begins.
        Destroy(transform.Find("NpcMarker").gameObject);
    }
	
    
	// Update is called once per frame
	void Update () {
        float dist = Vector3.Distance(npcDest.transform.position, transform.position);

        // Within 0.5 units the destination is no longer reassigned and the legs stop animating.
        if (dist > ply_Dist) {
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().destination = npcDest.transform.position;
            anim_Scr.MoveLegs(transform.Find("Hip"));
        }

    }

    
}
