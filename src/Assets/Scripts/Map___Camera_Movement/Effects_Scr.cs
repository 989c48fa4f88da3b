/*
 * Looks up the PlayerControl object once at Start, so Move_PlayerDustPosition can read its local
 * Euler angles when asked for the "Player" position.
 */
using UnityEngine;

public class Effects_Scr : MonoBehaviour
{
    private GameObject playerControl;
    
    private void Start()
    {
        playerControl = GameObject.Find("PlayerControl");

    }

    public void Move_PlayerDustPosition(string _dustPos)
    {
        if (_dustPos == "Player")
        {
            Vector3 angle = playerControl.transform.localEulerAngles;

        }
        else if (_dustPos == "Hide")
        {

        }
    }

}
