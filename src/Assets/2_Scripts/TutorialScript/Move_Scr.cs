/*
 * Makes tutorial joystick handles follow the finger that pressed them. Move_Touched and
 * Rot_Touched store the state string and the newest touch's fingerId. While a state is "Down",
 * Update moves that handle to the finger's position.
 */
using UnityEngine;

public class Move_Scr : MonoBehaviour {

    public string joy_Move;
    public int moveMouse;

    public string joy_Rot;
    public int rotMouse;

	// Use this for initialization
	void Start () {
        joy_Move = "Up";
        joy_Rot = "Up";
	}
	
    
	// Update is called once per frame
	void Update () {
		if (joy_Move == "Down"){
            // If no touch has the stored id, Array.Find returns a default Touch, whose position is
            // zero.
            GameObject.Find("MoveHandle").transform.position = System.Array.Find(Input.touches, t => t.fingerId == moveMouse).position;
        }

        if (joy_Rot == "Down"){
            GameObject.Find("RotHandle").transform.position = System.Array.Find(Input.touches, t => t.fingerId == rotMouse).position;
        }
	}

    public void Move_Touched(string _state){
        
        print(_state);
        joy_Move = _state;
        // The last touch in the list is taken as the finger that pressed.
        moveMouse = Input.GetTouch(Input.touchCount - 1).fingerId;
        print(moveMouse);

    }

    public void Rot_Touched(string _state){
        
        print(_state);
        joy_Rot = _state;
        rotMouse = Input.GetTouch(Input.touchCount - 1).fingerId;
    }

   
}
