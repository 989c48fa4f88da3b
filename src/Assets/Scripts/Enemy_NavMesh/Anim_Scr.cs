/*
 * Walks a zombie by sliding the two children of its hip transform in opposite directions along z,
 * one step per call, so the caller must call it each frame. The first child's name doubles as the
 * direction flag. While it is named Leg1, it moves forward until its local z reaches hip z + 0.07;
 * it is then renamed Leg2 and moves back until it reaches hip z − 0.07.
 */
using UnityEngine;

public class Anim_Scr : MonoBehaviour {

    private float dist;
    private float spd;
    
    private void Start() {
        dist = 0.07f;
	    spd = 1.5f;
    }
    
    public void MoveLegs(Transform hipTrans) {
        Vector3 hipPos = hipTrans.localPosition;
        Transform leg1Trans = hipTrans.GetChild(0).transform;
        Transform leg2Trans = hipTrans.GetChild(1).transform;
        Vector3 leg1Pos = leg1Trans.localPosition;
        Vector3 leg2Pos = leg2Trans.localPosition;

        //Move Leg_1
        if (leg1Trans.name == "Leg1") {
            if (leg1Pos.z < hipPos.z + dist) {
                leg1Trans.Translate(Vector3.forward * spd * Time.deltaTime);
                leg2Trans.Translate(Vector3.back * spd * Time.deltaTime);
            }
            if (leg1Pos.z >= hipPos.z + dist) {
                leg1Trans.name = "Leg2";
            }
        }
        //Move Leg_2
        else if (leg1Trans.name == "Leg2") {
            if (leg1Pos.z > hipPos.z - dist) {
                leg1Trans.Translate(Vector3.back * spd * Time.deltaTime);
                leg2Trans.Translate(Vector3.forward * spd * Time.deltaTime);
            }
            if (leg1Pos.z <= hipPos.z - dist) {
                leg1Trans.name = "Leg1";
            }
        }
    }
}
