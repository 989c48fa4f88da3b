/*
 * Keeps the player's coin count, which also acts as life. A decrease subtracts coins and shows a
 * minus popup and a pain image; when the count falls to zero, Create_YouFailed ends the run. An
 * increase adds coins and stacks "+" popups leftwards from a CoinPos marker until a coroutine
 * clears them. Awake places MainPlayer on the StartArea marker, and Start fetches the audio
 * helpers and draws the first count. Scene objects are looked up by name each time they are
 * needed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{

    private Text playerCoins_Txt;
    public GameObject playerStatus_Info;
    public long ply_Coins;
    private AudioEffects_Scr audioEffects_Scr;
    private AudioWeap_Scr audioWeap_Scr;
    // Use this for initialization
    void Awake()
    {
        playerCoins_Txt = GameObject.Find("PlayerCoins_Txt").GetComponent<Text>();
        playerStatus_Info = GameObject.Find("PlayerStatus_Info");

        // Only x and z come from the marker, so the player keeps its own height. The marker is
        // destroyed afterwards, so later lookups for StartArea find nothing.
        Vector3 st = GameObject.Find("StartArea").transform.position;
        Vector3 pl = GameObject.Find("MainPlayer").transform.position;
        GameObject.Find("MainPlayer").transform.position = new Vector3(st.x, pl.y, st.z);
        Destroy(GameObject.Find("StartArea"));
    }
    void Start()
    {
        audioEffects_Scr = GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>();
        audioWeap_Scr = GameObject.Find("Audio_Weapons").GetComponent<AudioWeap_Scr>();

        Show_PlayerStatus();
    }



    public void Show_PlayerStatus()
    {
        playerCoins_Txt.text = ply_Coins.ToString();
    }

    /// <summary>
    /// _state is either "Decrease" or "Increase"; any other string changes nothing.
    /// </summary>
    public void PlayersCoins(string _state, int _amt)
    {
        if (_state == "Decrease")
        {
            // A decrease at 0 coins is ignored, so the fail screen is only created on the call
            // that takes the count from positive to zero or below.
            if (ply_Coins > 0)
            {
                ply_Coins -= _amt;
                // For example, 3 coins and _amt 2 leave 1, so the damage popups run. With _amt 5
                // the count reaches -2 and takes the else branch.
                if (ply_Coins > 0)
                {
                    // Only one old popup kind is cleared per call: an existing minus popup is
                    // replaced; otherwise every "+" popup is removed.
                    if (GameObject.Find("coinMinus_Clone") != null)
                    {
                        Destroy(GameObject.Find("coinMinus_Clone"));

                    }
                    else if (GameObject.Find("coinAdd_Clone") != null)
                    {
                        GameObject[] CoinsAdd = GameObject.FindGameObjectsWithTag("Coin_Add");
                        var coinAdd_Amnt = CoinsAdd.Length;

                        for (int i = 0; i < coinAdd_Amnt; i++)
                        {
                            Destroy(CoinsAdd[i]);
                        }
                        CoinsAdd = null;
                    }

                    GameObject coinMinus = Instantiate(GameObject.Find("CoinMinus"));
                    coinMinus.name = "coinMinus_Clone";
                    coinMinus.transform.SetParent(GameObject.Find("Canvas").transform, false);
                    coinMinus.transform.position = GameObject.Find("CoinPos").transform.position;
                    // At 60 fps with time scale 1, this lifetime of 100 × deltaTime / timeScale is
                    // about 1.7 s.
                    Destroy(coinMinus, 100.0f * Time.deltaTime / Time.timeScale);

                    if (GameObject.Find("PainClone") != null)
                    {
                        Destroy(GameObject.Find("PainClone"));
                    }
                    GameObject playerPain = GameObject.Find("PlayerPain");
                    Vector3 pos_ = GameObject.Find("MainPlayer").transform.position;
                    // The pain image is a UI element, so the player's world position is converted
                    // to screen pixels through the main camera. Any earlier PainClone is removed
                    // first, so only one is shown.
                    Vector3 pos_Image = GameObject.Find("MainCamera").GetComponent<Camera>().WorldToScreenPoint(pos_);

                    GameObject _plyrPain = Instantiate(playerPain);
                    _plyrPain.transform.SetParent(GameObject.Find("Canvas").transform);
                    _plyrPain.transform.position = pos_Image;
                    _plyrPain.name = "PainClone";
                    _plyrPain.GetComponent<Pain_Scr>().enabled = true;
                }
                else if (ply_Coins <= 0)
                {
                    //no more coins
                    transform.Find("MainPlayer").GetComponent<BoxCollider>().enabled = false;
                    // With MainPlayer's collider already off, the fail screen is raised and the
                    // count is clamped to 0, so Show_PlayerStatus never displays a negative value.
                    Create_YouFailed("No More Life");
                    ply_Coins = 0;

                }

                Show_PlayerStatus();
            }
        }
        else if (_state == "Increase")
        {
            // Stopping coroutines cancels the pending Destroy_AddCoins, so the "+" popups stay
            // until about 100 frames' worth of time after the latest increase.
            StopAllCoroutines();
            if (GameObject.Find("coinMinus_Clone") != null)
            {
                Destroy(GameObject.Find("coinMinus_Clone"));
            }
            Vector3 coinPos = GameObject.Find("CoinPos").transform.position;
            GameObject coinAdd = Instantiate(GameObject.Find("CoinAdd"));
            coinAdd.name = "coinAdd_Clone";
            coinAdd.transform.SetParent(GameObject.Find("Canvas").transform, false);
            coinAdd.tag = "Coin_Add";
            // The tag is set before the search, so the count includes the new popup. The n-th
            // popup sits 20 × (n − 1) pixels left of CoinPos (the third at x − 40). It gets a
            // sibling index one below the entry at index n − 2, so it draws behind that entry.
            GameObject[] CoinsAdd = GameObject.FindGameObjectsWithTag("Coin_Add");
            var coinAdd_Amnt = CoinsAdd.Length;


            if (coinAdd_Amnt == 1)
            {
                coinAdd.transform.position = coinPos;
            }
            else if (coinAdd_Amnt == 2)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 20, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[0].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 3)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 40, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[1].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 4)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 60, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[2].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 5)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 80, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[3].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 6)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 100, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[4].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 7)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 120, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[5].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 8)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 140, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[6].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 9)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 160, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[7].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 10)
            {
                coinAdd.transform.position = new Vector3(coinPos.x - 180, coinPos.y, coinPos.z);
                var sib_ = CoinsAdd[8].transform.GetSiblingIndex();
                coinAdd.transform.SetSiblingIndex(sib_ - 1);
            }
            else if (coinAdd_Amnt == 11)
            {
                // At the eleventh popup the row is reset: each found popup except the one at index
                // 10 is destroyed, and the new popup goes back to CoinPos.
                StopAllCoroutines();
                for (int i = 0; i < coinAdd_Amnt; i++)
                {
                    if (i != 10)
                    {
                        Destroy(CoinsAdd[i]);
                    }
                }
                coinAdd.transform.position = coinPos;
            }



            CoinsAdd = null;
            StartCoroutine(Destroy_AddCoins());
            // The count changes only after the popups are arranged, and the label is redrawn right
            // away.
            ply_Coins += _amt;
            Show_PlayerStatus();

        }

    }
    private IEnumerator Destroy_AddCoins()
    {
        // At 60 fps and time scale 1 this waits about 1.7 s, then removes every object tagged
        // Coin_Add.
        yield return new WaitForSeconds(100.0f * Time.deltaTime);
        GameObject[] CoinsAdd = GameObject.FindGameObjectsWithTag("Coin_Add");
        var coinAdd_Amnt = CoinsAdd.Length;

        for (int i = 0; i < coinAdd_Amnt; i++)
        {
            Destroy(CoinsAdd[i]);
        }
    }
    /// <summary>
    /// Changes the panel only when its current state differs from the request; unknown strings
    /// leave it alone.
    /// </summary>
    public void Activate_Deactivate_PlayerStatus_Info(string state)
    {
        if (state == "Activate_Status")
        {
            if (!playerStatus_Info.activeSelf)
            {
                playerStatus_Info.SetActive(true);
            }
        }
        else if (state == "Deactivate_Status")
        {
            if (playerStatus_Info.activeSelf)
            {
                playerStatus_Info.SetActive(false);
            }
        }


    }
    public void PlayerStatus_Btn_Pressed()
    {
        audioEffects_Scr.PlayEffect("PickUp");
        Activate_Deactivate_PlayerStatus_Info("Activate_Status");
    }
    //activated by //PlayersCoins(string state, int amt)
    public void Create_YouFailed(string _type)
    {
        // The failure button is created only when neither a bitten image nor a win clone is in the
        // scene.
        if (GameObject.Find("BittenByZombie_Image") == null)
        {
            if (GameObject.Find("playerWonClone") == null)
            {
                // Integer division: a screen 1081 pixels wide gives x = 540.
                Vector3 screenMid = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                GameObject playerDied_Btn = Instantiate(Resources.Load("1_CanvasResource/PlayerDied_Btn")) as GameObject;
                playerDied_Btn.transform.SetParent(GameObject.Find("Canvas").transform, false);
                // As the last sibling, the button draws on top of the other Canvas children.
                playerDied_Btn.transform.SetAsLastSibling();
                playerDied_Btn.name = "playerDiedBtnClone";
                // Only "No More Life" freezes the game with time scale 0, centres the button and
                // hides the game GUI, camera buttons and pause button. Other _type values leave
                // the button at its prefab position and the game running.
                if (_type == "No More Life")
                {
                    //pause
                    Time.timeScale = 0.0f;
                    playerDied_Btn.transform.position = screenMid;
                    GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Bell");
                    GameObject.Find("LevelManager").GetComponent<Manager_Scr>().GUI_Display_State("Hide");
                    GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().Activate_Deactivate_CamButtons("Hide");
                    GameObject.Find("MainCamera").GetComponent<CameraControl_Script>().pauseButton.SetActive(false);


                }
            }
        }

    }


}
