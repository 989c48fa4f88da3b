/*
 * Runs a character-select and shop screen and picks the next level to load. Start finds the scene
 * objects, records one camera stop per object tagged "Player", sets default ownership, prices,
 * names and weapons, and then calls SaveLoad_Scr.Load. After that it picks a random map and moves
 * the camera to the position saved in PlayerPrefs. The Left and Right buttons change now_CamPos
 * and call MoveCam, which calls SETUP_Player to refresh the labels and the Next and Buy buttons.
 * Buying, going back, and Next or the tutorial choice all save through SaveLoad_Scr, and the last
 * two then load a scene behind a loading frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerSelect_Scr : MonoBehaviour
{
    /// <summary>
    /// Cached in Start with GameObject.Find. If the object is missing, Find returns null and later
    /// uses throw.
    /// </summary>
    private GameObject cam;
    /// <summary>
    /// Shown only when the character at the current camera position is owned, so a level can only
    /// be started with an owned character.
    /// </summary>
    private GameObject next_Btn;
    /// <summary>
    /// Shown only for characters not yet owned. The not-enough-coins popup also hides it, and
    /// closing the popup shows it again.
    /// </summary>
    private GameObject buy_Btn;

    /// <summary>
    /// Scene name chosen by ChooseMap in Start. Next_Pressed and the Tutorial_No choice load this
    /// scene.
    /// </summary>
    private string chosenMap;
    /// <summary>
    /// One more than the number of "Player"-tagged objects, so valid camera positions run from 1 to
    /// playerAmount - 1.
    /// </summary>
    private int playerAmount;
    /// <summary>
    /// The camera's X position for each character stop, indexed by camera position. Index 0 is
    /// never filled and stays 0.
    /// </summary>
    private float[] playerPos_X;
    
    /// <summary>
    /// Current 1-based camera position, persisted under "Now_CamPos". It selects the case in every
    /// switch below, so it must stay in the range 1 to 23 for those switches to do anything.
    /// </summary>
    private int now_CamPos;
    /// <summary>
    /// Name of the character at the current camera position, set by SETUP_Player.
    /// BackToMainMenu_Pressed clears it.
    /// </summary>
    public string chosen_Character;
    
    /// <summary>
    /// Ownership flags. Flag N belongs to camera position N. Start sets them to defaults before
    /// Load runs, so any values Load assigns replace these defaults.
    /// </summary>
    public bool bought_ply_1, bought_ply_2, bought_ply_3, bought_ply_4, bought_ply_5, bought_ply_6, bought_ply_7, bought_ply_8, bought_ply_9, bought_ply_10, bought_ply_11, bought_ply_12, bought_ply_13, bought_ply_14, bought_ply_15, bought_ply_16, bought_ply_17, bought_ply_18, bought_ply_19, bought_ply_20, bought_ply_21, bought_ply_22, bought_ply_23;
    /// <summary>
    /// ply_Coins is the spendable balance shown in YourCoins_Txt. ply_Basic_Coins, set to 1 in
    /// Start, is the balance restored when ply_Coins is 0 or less just before a map loads.
    /// </summary>
    public long ply_Basic_Coins, ply_Coins;
    private Text yourCoins_Text;
    
    /// <summary>
    /// Price of each character in coins, indexed the same way as the ownership flags.
    /// BuyButton_Pressed compares against these and BuyCharacter subtracts them.
    /// </summary>
    private long price_ply_1, price_ply_2, price_ply_3, price_ply_4, price_ply_5, price_ply_6, price_ply_7, price_ply_8, price_ply_9, price_ply_10, price_ply_11, price_ply_12, price_ply_13, price_ply_14, price_ply_15, price_ply_16, price_ply_17, price_ply_18, price_ply_19, price_ply_20, price_ply_21, price_ply_22, price_ply_23;
    /// <summary>
    /// Display names per camera position. SETUP_Player copies one into chosen_Character and the
    /// name label.
    /// </summary>
    private string ply_1, ply_2, ply_3, ply_4, ply_5, ply_6, ply_7, ply_8, ply_9, ply_10, ply_11, ply_12, ply_13, ply_14, ply_15, ply_16, ply_17, ply_18, ply_19, ply_20, ply_21, ply_22, ply_23;    
    /// <summary>
    /// Weapon label text per camera position, shown by SETUP_Player.
    /// </summary>
    private string weap_ply_1, weap_ply_2, weap_ply_3, weap_ply_4, weap_ply_5, weap_ply_6, weap_ply_7, weap_ply_8, weap_ply_9, weap_ply_10, weap_ply_11, weap_ply_12, weap_ply_13, weap_ply_14, weap_ply_15, weap_ply_16, weap_ply_17, weap_ply_18, weap_ply_19, weap_ply_20, weap_ply_21, weap_ply_22, weap_ply_23;
    
    void Start()
    {
        // Resets the game speed to normal, whatever value a previous scene left in Time.timeScale.
        Time.timeScale = 1;

        cam = GameObject.Find("Cam");
        next_Btn = GameObject.Find("Next_Btn");
        buy_Btn = GameObject.Find("Buy_Btn");
        
        chosenMap = string.Empty;
        // The "+ 1" makes indices match the 1-based object names. For example, 23 tagged objects
        // give playerAmount 24 and array slots 0 to 23, with slot 0 unused.
        playerAmount = GameObject.FindGameObjectsWithTag("Player").Length + 1;
        playerPos_X = new float[playerAmount];        
        // Each Player_i must exist and have a CamLocation child. Otherwise Find returns null and
        // this loop throws a NullReferenceException.
        for (int i = 1; i < playerAmount; i++)
        {            
            playerPos_X[i] = GameObject.Find("Player_" + i).transform.Find("CamLocation").transform.position.x;
        }
        
        // The saved position is used without a range check. MoveCam indexes playerPos_X with it,
        // so it must lie between 1 and playerAmount - 1.
        if(PlayerPrefs.HasKey("Now_CamPos")) { now_CamPos = PlayerPrefs.GetInt("Now_CamPos"); }
        else { now_CamPos = 1; }
        
        chosen_Character = "Apache";
        // Only the first character is owned by default, and its price below is 0.
        bought_ply_1 = true;
        bought_ply_2 = false;
        bought_ply_3 = false;
        bought_ply_4 = false;
        bought_ply_5 = false;
        bought_ply_6 = false;
        bought_ply_7 = false;
        bought_ply_8 = false;
        bought_ply_9 = false;
        bought_ply_10 = false;
        bought_ply_11 = false;
        bought_ply_12 = false;
        bought_ply_13 = false;
        bought_ply_14 = false;
        bought_ply_15 = false;
        bought_ply_16 = false;
        bought_ply_17 = false;
        bought_ply_18 = false;
        bought_ply_19 = false;
        bought_ply_20 = false;
        bought_ply_21 = false;
        bought_ply_22 = false;
        bought_ply_23 = false;        
        ply_Basic_Coins = 1;
        ply_Coins = ply_Basic_Coins;
        
        // Looked up once here; SETUP_Player writes the coin balance into it on every refresh.
        yourCoins_Text = GameObject.Find("YourCoins_Txt").GetComponent<Text>();
        
        price_ply_1 = 0;
        price_ply_2 = 50;
        price_ply_3 = 300;
        price_ply_4 = 500;
        price_ply_5 = 400;
        price_ply_6 = 1000;
        price_ply_7 = 300;
        price_ply_8 = 500;
        price_ply_9 = 200;
        price_ply_10 = 1000;
        price_ply_11 = 200;
        price_ply_12 = 300;
        price_ply_13 = 2000;
        price_ply_14 = 1000;
        price_ply_15 = 3000;
        price_ply_16 = 500;
        price_ply_17 = 1000;
        price_ply_18 = 500;
        price_ply_19 = 2000;
        price_ply_20 = 2000;
        price_ply_21 = 1000;
        price_ply_22 = 2000;
        price_ply_23 = 1000;
        
        ply_1 = "Apache";
        ply_2 = "Mr HardCore";
        ply_3 = "Ranger";
        ply_4 = "Rogue";
        ply_5 = "Angry Baldman";
        ply_6 = "Marine";
        ply_7 = "Biker";
        ply_8 = "Punk";
        ply_9 = "Geek";
        ply_10 = "Mr Trump";
        ply_11 = "Beggar";
        ply_12 = "Camper";
        ply_13 = "Legend";
        ply_14 = "Swat";
        ply_15 = "Juggernaut";
        ply_16 = "Veteran";
        ply_17 = "Gamer";
        ply_18 = "Angry Oldman";
        ply_19 = "Gangster";
        ply_20 = "WheelChair Warrior";
        ply_21 = "Robot Cop";
        ply_22 = "Scottish Guard";
        ply_23 = "Shadow Warrior";
        
        weap_ply_1 = "CROSSBOW";
        weap_ply_2 = "MACHINE GUN";
        weap_ply_3 = "MAGNUM";
        weap_ply_4 = "SUBMACHINE GUN";
        weap_ply_5 = "HANDGUN";
        weap_ply_6 = "ASSAULT";
        weap_ply_7 = "SHOTGUN";
        weap_ply_8 = "SUBMACHINE GUN";
        weap_ply_9 = "UZI";
        weap_ply_10 = "SUBMACHINE GUN";
        weap_ply_11 = "UZI";
        weap_ply_12 = "SUBMACHINE GUN";
        weap_ply_13 = "SUBMACHINE GUN";
        weap_ply_14 = "ASSAULT";
        weap_ply_15 = "ASSAULT";
        weap_ply_16 = "ASSAULT";
        weap_ply_17 = "UZI";
        weap_ply_18 = "SUBMACHINE GUN";
        weap_ply_19 = "SUBMACHINE GUN";
        weap_ply_20 = "SUBMACHINE GUN";
        weap_ply_21 = "HANDGUN";
        weap_ply_22 = "ASSAULT";
        weap_ply_23 = "CROSSBOW";
        
        // Runs after all defaults are assigned. The order matters: moving this call earlier would
        // let the default assignments overwrite whatever Load sets.
        GameObject.Find("SaveLoad").GetComponent<SaveLoad_Scr>().Load();

        // ChooseMap writes PlayerPrefs, so every visit to this screen marks a map as played, even
        // if the player goes back to the main menu.
        ChooseMap();
        // Positions the camera and fills in the UI for the restored or default character.
        MoveCam(now_CamPos);
    }
    
    /// <summary>
    /// Picks a random map index, then rejects it and tries again by recursion if it equals the last
    /// pick or is already marked played. Each accepted map gets a "Map_Numb" key and increments
    /// "PlayedMapAmnt". Once all 43 are marked, the method clears the marks and starts a new round.
    /// For example, with 42 maps marked, each recursive draw has a 1 in 43 chance of hitting the
    /// single unmarked one, so the recursion depth is random.
    /// </summary>
    private void ChooseMap()
    {
        int mapAmount = 43;
        // Random.Range with integer arguments excludes the upper bound, so this yields 1 to 43
        // inclusive.
        int random = Random.Range(1, mapAmount + 1);
        switch (random)
        {
            case 1:  chosenMap = "Alley";           break;            case 2:  chosenMap = "Car Park";        break;
            case 3:  chosenMap = "Office";          break;            case 4:  chosenMap = "Bank";            break;
            case 5:  chosenMap = "Bank_2";          break;            case 6:  chosenMap = "Neighbour";       break;
            case 7:  chosenMap = "Neighbour_2";     break;            case 8:  chosenMap = "Neighbour_3";     break;
            case 9:  chosenMap = "Neighbour_4";     break;            case 10: chosenMap = "Town";            break;
            case 11: chosenMap = "Town_2";          break;            case 12: chosenMap = "Town_3";          break;
            case 13: chosenMap = "Town_4";          break;            case 14: chosenMap = "Town_5";          break;
            case 15: chosenMap = "Prision";         break;            case 16: chosenMap = "Airport";         break;
            case 17: chosenMap = "Airport_2";       break;            case 18: chosenMap = "City";            break;
            case 19: chosenMap = "City_2";          break;            case 20: chosenMap = "Hotel";           break;
            case 21: chosenMap = "Hotel_2";         break;            case 22: chosenMap = "Hotel_3";         break;
            case 23: chosenMap = "Ghetto";          break;            case 24: chosenMap = "Ghetto_2";        break;
            case 25: chosenMap = "Ghetto_3";        break;            case 26: chosenMap = "Ghetto_4";        break;
            case 27: chosenMap = "Ghetto_5";        break;            case 28: chosenMap = "Ghetto_6";        break;
            case 29: chosenMap = "Ghetto_7";        break;            case 30: chosenMap = "Sewers";          break;
            case 31: chosenMap = "LivingRoom_1";    break;            case 32: chosenMap = "LivingRoom_2";    break;
            case 33: chosenMap = "LivingRoom_3";    break;            case 34: chosenMap = "LivingRoom_4";    break;
            case 35: chosenMap = "LivingRoom_5";    break;            case 36: chosenMap = "LivingRoom_6";    break;
            case 37: chosenMap = "LivingRoom_7";    break;            case 38: chosenMap = "Subway_1";        break;
            case 39: chosenMap = "Bridge_1";        break;            case 40: chosenMap = "Bar_1";           break;
            case 41: chosenMap = "MovieTheatre_1";  break;            case 42: chosenMap = "Shower_1";        break;
            case 43: chosenMap = "TeaHouse_1";      break;
        }
        
        // On first run the keys are created so the reads below return defined values.
        if (!PlayerPrefs.HasKey("ChosenMap"))
        {
            PlayerPrefs.SetString("ChosenMap", string.Empty);
            PlayerPrefs.SetInt("PlayedMapAmnt", 0);
        }
        
        string played = PlayerPrefs.GetString("ChosenMap");
        int plAmnt = PlayerPrefs.GetInt("PlayedMapAmnt");
        // If PlayedMapAmnt were ever above 43, neither branch runs. chosenMap then keeps the
        // random pick, and nothing is recorded.
        if (plAmnt < mapAmount)
        {
            if (played == chosenMap) { ChooseMap();} 
            else if (played != chosenMap)
            {
                if(PlayerPrefs.HasKey("Map_Numb"+ random)) { ChooseMap();}
                else if (!PlayerPrefs.HasKey("Map_Numb" + random))
                {
                    PlayerPrefs.SetString("ChosenMap", chosenMap);
                    // Only the presence of this key matters; its empty value is never read here.
                    PlayerPrefs.SetString("Map_Numb" + random, string.Empty);

                    int plNumbChanged = plAmnt + 1;
                    PlayerPrefs.SetInt("PlayedMapAmnt", plNumbChanged);
                }
            }
        }
        else if(plAmnt == mapAmount)
        {
            PlayerPrefs.SetInt("PlayedMapAmnt", 0);
            PlayerPrefs.SetString("ChosenMap", string.Empty);
            for (int i = 1; i < mapAmount + 1; i++)
            {
                PlayerPrefs.DeleteKey("Map_Numb"+ i);
            }
            ChooseMap();
        }
    }
	
    public void Left_BtnPressed()
    {
        // Stops at position 1, so the camera never moves below the first character stop.
        if (now_CamPos > 1)
        {
            now_CamPos--;
            MoveCam(now_CamPos);
            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate"); 
        }
    }
    
    public void Right_BtnPressed()
    {
        // The upper bound comes from the number of tagged objects, not from the 23 switch cases.
        // Any extra positions would move the camera but leave the labels unchanged.
        if (now_CamPos < playerAmount - 1)
        {
            now_CamPos++;
            MoveCam(now_CamPos);
            GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate"); 
        }
    }
    
    /// <summary>
    /// Keeps the camera's Y and Z and only moves X to the stored stop. It then saves the position
    /// and refreshes the UI. Callers always pass now_CamPos, which is why saving the field here
    /// matches the argument.
    /// </summary>
    void MoveCam(int camPos)
    {
        // Throws IndexOutOfRangeException if camPos is 0 or not below playerAmount.
        cam.transform.position = new Vector3(playerPos_X[camPos], cam.transform.position.y, cam.transform.position.z);
        PlayerPrefs.SetInt("Now_CamPos", now_CamPos);
        
        SETUP_Player(camPos);
    }
   
    /// <summary>
    /// Refreshes the coin label, the current character name, the weapon and price labels, and the
    /// Next and Buy buttons for the given position. Positions outside 1 to 23 match no case, so the
    /// earlier values stay on screen.
    /// </summary>
    void SETUP_Player(int _camPos)
    {
        // Called after every purchase as well, so the balance shown always follows ply_Coins after
        // a deduction.
        yourCoins_Text.text = ply_Coins.ToString();
        
        // These labels are looked up on every call rather than cached.
        Text name_Text = GameObject.Find("CharacterName_Txt").GetComponent<Text>();
        Text weapon_Text = GameObject.Find("WeaponsName_Txt").GetComponent<Text>();
        Text price_Text = GameObject.Find("Price_Txt").GetComponent<Text>();
        
        switch (_camPos)
        {
            case 1:  chosen_Character = ply_1;   break;            case 2:  chosen_Character = ply_2;   break;
            case 3:  chosen_Character = ply_3;   break;            case 4:  chosen_Character = ply_4;   break;
            case 5:  chosen_Character = ply_5;   break;            case 6:  chosen_Character = ply_6;   break;
            case 7:  chosen_Character = ply_7;   break;            case 8:  chosen_Character = ply_8;   break;
            case 9:  chosen_Character = ply_9;   break;            case 10: chosen_Character = ply_10;  break;
            case 11: chosen_Character = ply_11;  break;            case 12: chosen_Character = ply_12;  break;
            case 13: chosen_Character = ply_13;  break;            case 14: chosen_Character = ply_14;  break;
            case 15: chosen_Character = ply_15;  break;            case 16: chosen_Character = ply_16;  break;
            case 17: chosen_Character = ply_17;  break;            case 18: chosen_Character = ply_18;  break;
            case 19: chosen_Character = ply_19;  break;            case 20: chosen_Character = ply_20;  break;
            case 21: chosen_Character = ply_21;  break;            case 22: chosen_Character = ply_22;  break;
            case 23: chosen_Character = ply_23;  break;
        }
        
        // For a position that is not owned, the price label reads this prefix followed by the
        // price. Position 3, for example, shows "COST:300". Owned positions get an empty label
        // instead.
        string pr = "COST:";
        switch (_camPos)
        {
            case 1:
                name_Text.text = ply_1;
                weapon_Text.text = weap_ply_1;
                if (bought_ply_1) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_1.ToString();}
                break;            
            case 2:
                name_Text.text = ply_2; 
                weapon_Text.text = weap_ply_2;
                if (bought_ply_2) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_2.ToString();}
                break;
            case 3:
                name_Text.text = ply_3; 
                weapon_Text.text = weap_ply_3;   
                if (bought_ply_3) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_3.ToString();}
                break;           
            case 4:
                name_Text.text = ply_4; 
                weapon_Text.text = weap_ply_4;   
                if (bought_ply_4) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_4.ToString();}
                break;            
            case 5:
                name_Text.text = ply_5; 
                weapon_Text.text = weap_ply_5;
                if (bought_ply_5) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_5.ToString();}
                break;
            case 6:
                name_Text.text = ply_6;
                weapon_Text.text = weap_ply_6;
                if (bought_ply_6) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_6.ToString();}
                break;            
            case 7:
                name_Text.text = ply_7;
                weapon_Text.text = weap_ply_7;
                if (bought_ply_7) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_7.ToString();}
                break;            
            case 8:
                name_Text.text = ply_8;
                weapon_Text.text = weap_ply_8;
                if (bought_ply_8) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_8.ToString();}
                break;            
            case 9:
                name_Text.text = ply_9;
                weapon_Text.text = weap_ply_9;
                if (bought_ply_9) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_9.ToString();}
                break;            
            case 10:
                name_Text.text = ply_10;
                weapon_Text.text = weap_ply_10;
                if (bought_ply_10) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_10.ToString();}
                break;            
            case 11:
                name_Text.text = ply_11;
                weapon_Text.text = weap_ply_11;
                if (bought_ply_11) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_11.ToString();}
                break;            
            case 12:
                name_Text.text = ply_12;
                weapon_Text.text = weap_ply_12;
                if (bought_ply_12) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_12.ToString();}
                break;            
            case 13:
                name_Text.text = ply_13;
                weapon_Text.text = weap_ply_13;
                if (bought_ply_13) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_13.ToString();}
                break;            
            case 14:
                name_Text.text = ply_14;
                weapon_Text.text = weap_ply_14;
                if (bought_ply_14) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_14.ToString();}
                break;            
            case 15:
                name_Text.text = ply_15;
                weapon_Text.text = weap_ply_15;
                if (bought_ply_15) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_15.ToString();}
                break;            
            case 16:
                name_Text.text = ply_16;
                weapon_Text.text = weap_ply_16;
                if (bought_ply_16) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_16.ToString();}
                break;            
            case 17:
                name_Text.text = ply_17;
                weapon_Text.text = weap_ply_17;
                if (bought_ply_17) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_17.ToString();}
                break;            
            case 18:
                name_Text.text = ply_18;
                weapon_Text.text = weap_ply_18;
                if (bought_ply_18) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_18.ToString();}
                break;            
            case 19:
                name_Text.text = ply_19;
                weapon_Text.text = weap_ply_19;
                if (bought_ply_19) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_19.ToString();}
                break;            
            case 20:
                name_Text.text = ply_20;
                weapon_Text.text = weap_ply_20;
                if (bought_ply_20) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_20.ToString();}
                break;            
            case 21:
                name_Text.text = ply_21;
                weapon_Text.text = weap_ply_21;
                if (bought_ply_21) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false); price_Text.text = pr + price_ply_21.ToString();}
                break;            
            case 22:
                name_Text.text = ply_22;
                weapon_Text.text = weap_ply_22;
                if (bought_ply_22) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_22.ToString();}
                break;            
            case 23:
                name_Text.text = ply_23;
                weapon_Text.text = weap_ply_23;
                if (bought_ply_23) { next_Btn.SetActive(true); price_Text.text = string.Empty;}
                else { next_Btn.SetActive(false) ; price_Text.text = pr + price_ply_23.ToString();}
                break;
        }

        // Buy visibility is always the inverse of the ownership flag, the opposite of the Next
        // button set above.
        switch (_camPos)
        {           
            case 1:
                if (bought_ply_1) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 2:
                if (bought_ply_2) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 3:
                if (bought_ply_3) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 4:
                if (bought_ply_4) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 5:
                if (bought_ply_5) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 6:
                if (bought_ply_6) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 7:
                if (bought_ply_7) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 8:
                if (bought_ply_8) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 9:
                if (bought_ply_9) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 10:
                if (bought_ply_10) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 11:
                if (bought_ply_11) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 12:
                if (bought_ply_12) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 13:
                if (bought_ply_13) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 14:
                if (bought_ply_14) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 15:
                if (bought_ply_15) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 16:
                if (bought_ply_16) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 17:
                if (bought_ply_17) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 18:
                if (bought_ply_18) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 19:
                if (bought_ply_19) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 20:
                if (bought_ply_20) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 21:
                if (bought_ply_21) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 22:
                if (bought_ply_22) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
            case 23:
                if (bought_ply_23) { buy_Btn.SetActive(false); }
                else { buy_Btn.SetActive(true); }
                break;
        }
    }
    
    /// <summary>
    /// Compares the balance with the price for the current position. A balance equal to the price
    /// is enough, so 50 coins buy the 50-coin character and leave 0. There is no ownership check
    /// here; the hidden Buy button is what keeps owned characters from being offered again.
    /// </summary>
    public void BuyButton_Pressed()
    {
        switch (now_CamPos)
        {
            case 1:
                if (ply_Coins < price_ply_1) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 2: 
                if (ply_Coins < price_ply_2) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 3:
                if (ply_Coins < price_ply_3) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 4:
                if (ply_Coins < price_ply_4) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 5:
                if (ply_Coins < price_ply_5) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 6:
                if (ply_Coins < price_ply_6) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 7:
                if (ply_Coins < price_ply_7) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 8:
                if (ply_Coins < price_ply_8) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 9:
                if (ply_Coins < price_ply_9) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 10:
                if (ply_Coins < price_ply_10) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 11:
                if (ply_Coins < price_ply_11) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 12:
                if (ply_Coins < price_ply_12) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 13:
                if (ply_Coins < price_ply_13) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 14:
                if (ply_Coins < price_ply_14) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 15:
                if (ply_Coins < price_ply_15) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 16:
                if (ply_Coins < price_ply_16) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 17:
                if (ply_Coins < price_ply_17) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 18:
                if (ply_Coins < price_ply_18) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 19:
                if (ply_Coins < price_ply_19) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 20:
                if (ply_Coins < price_ply_20) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 21:
                if (ply_Coins < price_ply_21) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 22:
                if (ply_Coins < price_ply_22) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
            case 23:
                if (ply_Coins < price_ply_23) { Show_NotEnoughCoins(); }
                else { BuyCharacter(); }
                break;
        }
    }
    
    /// <summary>
    /// Marks the current position owned and subtracts its price. It then saves, and refreshes the
    /// UI so Next appears, Buy hides and the coin label updates. For example, 120 coins at position
    /// 2 leave 70.
    /// </summary>
    void BuyCharacter()
    {
        switch (now_CamPos)
        {           
            case 1:
                bought_ply_1 = true;
                ply_Coins -= price_ply_1;
                break;
            case 2:
                bought_ply_2 = true;
                ply_Coins -= price_ply_2;
                break;
            case 3:
                bought_ply_3 = true;
                ply_Coins -= price_ply_3;
                break;
            case 4:
                bought_ply_4 = true;
                ply_Coins -= price_ply_4;
                break;
            case 5:
                bought_ply_5 = true;
                ply_Coins -= price_ply_5;
                break;
            case 6:
                bought_ply_6 = true;
                ply_Coins -= price_ply_6;
                break;
            case 7:
                bought_ply_7 = true;
                ply_Coins -= price_ply_7;
                break;
            case 8:
                bought_ply_8 = true;
                ply_Coins -= price_ply_8;
                break;
            case 9:
                bought_ply_9 = true;
                ply_Coins -= price_ply_9;
                break;
            case 10:
                bought_ply_10 = true;
                ply_Coins -= price_ply_10;
                break;
            case 11:
                bought_ply_11 = true;
                ply_Coins -= price_ply_11;
                break;
            case 12:
                bought_ply_12 = true;
                ply_Coins -= price_ply_12;
                break;
            case 13:
                bought_ply_13 = true;
                ply_Coins -= price_ply_13;
                break;
            case 14:
                bought_ply_14 = true;
                ply_Coins -= price_ply_14;
                break;
            case 15:
                bought_ply_15 = true;
                ply_Coins -= price_ply_15;
                break;
            case 16:
                bought_ply_16 = true;
                ply_Coins -= price_ply_16;
                break;
            case 17:
                bought_ply_17 = true;
                ply_Coins -= price_ply_17;
                break;
            case 18:
                bought_ply_18 = true;
                ply_Coins -= price_ply_18;
                break;
            case 19:
                bought_ply_19 = true;
                ply_Coins -= price_ply_19;
                break;
            case 20:
                bought_ply_20 = true;
                ply_Coins -= price_ply_20;
                break;
            case 21:
                bought_ply_21 = true;
                ply_Coins -= price_ply_21;
                break;
            case 22:
                bought_ply_22 = true;
                ply_Coins -= price_ply_22;
                break;
            case 23:
                bought_ply_23 = true;
                ply_Coins -= price_ply_23;
                break;
        }
        // Runs after the flag and balance change so the save includes the purchase.
        GameObject.Find("SaveLoad").GetComponent<SaveLoad_Scr>().Save();
        SETUP_Player(now_CamPos);
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("Correct"); 
    }
    
    /// <summary>
    /// Moves the popup from its hidden spot to the screen center. Buy is hidden while the popup is
    /// up so it cannot be pressed again behind it.
    /// </summary>
    void Show_NotEnoughCoins()
    {
        GameObject.Find("NotEnoughCoinsInfo_Frame").transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
        buy_Btn.SetActive(false);
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate");
    }
    
    /// <summary>
    /// Returns the popup to its hidden position and shows Buy again. Buy is only reachable for
    /// unowned characters, so re-enabling it unconditionally matches the state before the popup
    /// opened.
    /// </summary>
    public void Close_NotEnoughCoins()
    {
        GameObject.Find("NotEnoughCoinsInfo_Frame").transform.position = GameObject.Find("Hide_Pos").transform.position;
        buy_Btn.SetActive(true);
        GameObject.Find("Audio_Effects").GetComponent<AudioEffects_Scr>().PlayEffect("CameraRotate"); 
    }
    
    public void BackToMainMenu_Pressed()
    {    
        // Cleared before Save runs, so the save sees no chosen character.
        chosen_Character = string.Empty;
        GameObject.Find("SaveLoad").GetComponent<SaveLoad_Scr>().Save();
        LoadingScene_Create();
        SceneManager.LoadScene("MainMenu");
    }
    
    /// <summary>
    /// Handles the two buttons of the tutorial prompt opened by Next_Pressed. Both choices set the
    /// "Tutorial" key, so later Next presses skip the prompt. The Yes path neither resets the coins
    /// nor saves before loading the tutorial scene.
    /// </summary>
    public void TutorialAskFrame_Buttons_Pressed(string _type)
    {
        if (_type == "Tutorial_Yes")
        {
            PlayerPrefs.SetString("Tutorial", string.Empty);
            
            LoadingScene_Create();
            SceneManager.LoadScene("Tutorial_Scene");
        }
        else if (_type == "Tutorial_No")
        {
            // A balance of 0 or less is raised to ply_Basic_Coins before saving, so a player who
            // has spent everything starts the map with 1 coin.
            if(ply_Coins <= 0) { ply_Coins = ply_Basic_Coins;}
            PlayerPrefs.SetString("Tutorial", string.Empty);
            GameObject.Find("SaveLoad").GetComponent<SaveLoad_Scr>().Save();
            
            LoadingScene_Create();
            SceneManager.LoadScene(chosenMap);
        }
    }
    
    /// <summary>
    /// The first time, while no "Tutorial" key exists, this only opens the tutorial prompt. After
    /// either prompt choice, it resets an empty balance, saves, and loads the map picked in Start.
    /// </summary>
    public void Next_Pressed()
    {
        if (PlayerPrefs.HasKey("Tutorial"))
        {
            if(ply_Coins <= 0) { ply_Coins = ply_Basic_Coins;}
            GameObject.Find("SaveLoad").GetComponent<SaveLoad_Scr>().Save();
            
            LoadingScene_Create();
            SceneManager.LoadScene(chosenMap);
        }
        else if (!PlayerPrefs.HasKey("Tutorial"))
        {
            // Moving the frame to the screen center is how the prompt is shown; nothing else is
            // enabled here.
            GameObject.Find("TutorialAsk_Frame").transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
        }
    }
    
    /// <summary>
    /// Creates the loading overlay from Resources, places it under the Canvas object and centers it
    /// on screen. Every scene change in this class calls it just before SceneManager.LoadScene.
    /// </summary>
    void LoadingScene_Create()
    {
        GameObject go = Instantiate(Resources.Load("1_CanvasResource/Loading_frame")) as GameObject;
        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position under the new parent.
        go.transform.SetParent(GameObject.Find("Canvas").transform, false);
        // Being the last child under the Canvas makes it draw over every other UI element there.
        go.transform.SetAsLastSibling();
        go.transform.position = GameObject.Find("ScreenCenter_Pos").transform.position;
    }
}
