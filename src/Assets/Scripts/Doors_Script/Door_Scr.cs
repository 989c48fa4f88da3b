/*
 * Swings a door about its vertical axis, taking the target angles from the object's name (Door_1
 * to Door_4; any other name leaves every angle at 0). Start hides the mesh and stores the starting
 * local rotation. OpenDoor moves only one eased step toward one of two open angles, chosen by the
 * side string, so it has to be called every frame for the door to swing fully. Close_Door is a
 * coroutine that eases the door back toward the closed angle for its name.
 */
using System.Collections;

using UnityEngine;

public class Door_Scr : MonoBehaviour {

    public Quaternion thisRot;

    private void Start() {
        thisRot = this.transform.localRotation;

        this.GetComponent<MeshRenderer>().enabled = false;
    }

    public void OpenDoor(string _doorSide) {
        float spd = 5;
        float rot_1 = 0;
        float rot_2 = 0;
        if (this.name == "Door_1") {
            rot_1 = -90;
            rot_2 = 90;
        } else if (this.name == "Door_2") {
            rot_1 = 90;
            rot_2 = 270;
        } else if (this.name == "Door_3") {
            rot_1 = 0;
            rot_2 = 180;
        } else if (this.name == "Door_4") {
            rot_1 = 180;
            rot_2 = 360;
        }
        Quaternion door_Side_Rot_1 = Quaternion.Euler(0, rot_1, 0);
        Quaternion door_Side_Rot_2 = Quaternion.Euler(0, rot_2, 0);

        if (_doorSide == "DoorSide_1") {
            print("1");
            // With t = deltaTime × 5, at 60 fps each call covers about 8% of the remaining angle,
            // so the door slows as it nears the target.
            this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, door_Side_Rot_1, Time.deltaTime * spd);
        } else if (_doorSide == "DoorSide_2") {
            print("2");
            this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, door_Side_Rot_2, Time.deltaTime * spd);
        }
    }

    public IEnumerator Close_Door() {
        float centerRot = 0;
        float timer = 1000;
        switch (this.name) {
        case "Door_1":
            centerRot = 0;
            break;
        case "Door_2":
            centerRot = 180;
            break;
        case "Door_3":
            centerRot = 90;
            break;
        case "Door_4":
            centerRot = 270;
            break;
        }
        Quaternion newRot = Quaternion.Euler(0, centerRot, 0);
        while (timer > 0) {
            timer--;
            // Of the 1000 iterations, the first 500 only wait; the slow easing (t ≈ 0.0008 at 60
            // fps) runs in the rest.
            if (timer < 500) {
                this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, newRot, Time.deltaTime * 0.05f);
            }
            yield return new WaitForSeconds(0.1f * Time.deltaTime);
        }
        print("Done");
    }
}
