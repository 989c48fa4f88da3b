/*
 * Shows a status message in a UI text for a short time, and can move its own panel to a Hide_Pos
 * marker and back to its start. Start hides the text; each new message cancels the pending clear,
 * so the latest message gets the full delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PlayerInfo : MonoBehaviour
{
    private GameObject playerInfo_Txt;
    public Text playerInfo_Txt_Txt;
    private Vector3 startPos;

    // Use this for initialization
    void Start()
    {
        playerInfo_Txt = GameObject.Find("PlayerInfo_Txt");
        playerInfo_Txt_Txt = playerInfo_Txt.GetComponent<Text>();
        startPos = transform.position;

        Deactivate_PlayerInfo();
    }

    public void Hide_PlayerStatus_Btn(string state)
    {
        if (state == "hide")
        {
            transform.position = GameObject.Find("Hide_Pos").transform.position;
            Deactivate_PlayerInfo();

        }
        else if (state == "show")
        {
            transform.position = startPos;
        }

    }

    public void Ready_Message(string type)
    {
        Show_Message(type);
    }
    void Show_Message(string _message)
    {
        playerInfo_Txt.SetActive(true);
        playerInfo_Txt_Txt.text = string.Empty;
        StopAllCoroutines();
        playerInfo_Txt_Txt.text = _message;
        StartCoroutine(Reset_PlayerInfo());
    }
    IEnumerator Reset_PlayerInfo()
    {
        // The delay is 200 frames' worth of time taken at the moment the message is set: at 60
        // fps, 200 × 0.0167 ≈ 3.3 s.
        yield return new WaitForSeconds(200.0f * Time.deltaTime);
        Deactivate_PlayerInfo();
    }
    void Deactivate_PlayerInfo()
    {
        playerInfo_Txt_Txt.text = string.Empty;
        playerInfo_Txt.SetActive(false);
    }
}
