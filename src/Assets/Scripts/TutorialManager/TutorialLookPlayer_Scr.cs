/*
 * Each frame, turns every object tagged Guards toward MainPlayer about the vertical axis only. The
 * guard's y is replaced with the player's, so the look direction stays level. Guards are collected
 * once at Start.
 */
using UnityEngine;

public class TutorialLookPlayer_Scr : MonoBehaviour {

    private GameObject[] guards;
    private GameObject ply;

    private void Start() {
        guards = GameObject.FindGameObjectsWithTag("Guards");

	    ply = GameObject.Find("MainPlayer");
    }

    private void Update() {
        Vector3 plyPos = ply.transform.position;
        for (int x = 0; x < guards.Length; x++) {
            Vector3 gdPos = guards[x].transform.position;
            Vector3 gdPosNoY = new Vector3(gdPos.x, plyPos.y, gdPos.z);
            Quaternion rot = Quaternion.LookRotation (plyPos - gdPosNoY);
            guards[x].transform.rotation = rot;
        }
    }

}
