/*
 * Removes any object named exactly ArrowClone that enters this trigger.
 */
using UnityEngine;

public class BorderWall_Scr : MonoBehaviour {

    private void OnTriggerEnter(Collider other) {
        //Destroy Weapon
        if (other.name == "ArrowClone") {
            Destroy(other.gameObject);
        }
    }
}
