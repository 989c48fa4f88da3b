/*
 * Copies the player's coins, chosen character and 23 bought-character flags between the current
 * scene's objects and one binary file under Application.persistentDataPath, in both directions.
 * Save fills a new Tutorial_Manager from the scene and serializes it. Load deserializes that
 * object through SaveDataBinder and pushes its values back into the scene. Which objects are read
 * or written is picked from the scene name cached in Awake, and any other scene holding a
 * LevelManager object is treated as a level. In the video and level scenes the bought flags live
 * only in this component's fields, so Load must run there before Save, or the field defaults are
 * written.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

public class SaveLoad_Scr : MonoBehaviour
{
    /// <summary>
    /// Set once in Awake and never updated, so every branch in Save and Load keys off the scene
    /// this component woke up in.
    /// </summary>
    private string thisScene_Name;

    /// <summary>
    /// Bought flags carried through the video and level scenes: Load fills them there and Save
    /// reads them back. Only the first starts true, so a Save before any Load writes character 1 as
    /// bought and all others as not bought.
    /// </summary>
    public bool boughtPly_1 = true, boughtPly_2, boughtPly_3, boughtPly_4, boughtPly_5, boughtPly_6, boughtPly_7, boughtPly_8,
                boughtPly_9, boughtPly_10, boughtPly_11, boughtPly_12, boughtPly_13, boughtPly_14, boughtPly_15, boughtPly_16,
                boughtPly_17, boughtPly_18, boughtPly_19, boughtPly_20, boughtPly_21, boughtPly_22, boughtPly_23;
    /// <summary>
    /// Chosen character carried the same way, but only in the video scene; level scenes read and
    /// write it on the player object instead.
    /// </summary>
    public string chosenCharacter;

    /*only lets the save file bring back the game's own data types*/
    private sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Called by the formatter for each type named in the stream. The name is resolved with
        /// Type.GetType, and for an array its element type is checked, so an int[] passes as int. A
        /// type passes only if it is in the same assembly as Tutorial_Manager, is primitive, or is
        /// string. An unresolved or refused type throws, which aborts Deserialize in Load.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null)
            {
                Type checkedType = type.IsArray ? type.GetElementType() : type;
                if (checkedType.Assembly == typeof(Tutorial_Manager).Assembly || checkedType.IsPrimitive || checkedType == typeof(string))
                {
                    return type;
                }
            }
            throw new SerializationException("Type not allowed in save data: " + typeName);
        }
    }


    private void Awake()
    {
        // Awake runs before any Start in the scene, so a Save or Load called from a Start or later
        // already sees the name.
        thisScene_Name = SceneManager.GetActiveScene().name;
    }

    public void Save()
    {
        // The tutorial scene never writes the file, so play there leaves any earlier save
        // untouched.
        if (thisScene_Name != "Tutorial_Scene")
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream memoryStream = new MemoryStream();

            // Starts from a new Tutorial_Manager's defaults; in a scene that matches none of the
            // branches below, those defaults are what gets written.
            Tutorial_Manager systemData = new Tutorial_Manager();

            /*CHARACTER SELECTION SAVES*/
            if (thisScene_Name == "CharacterSelect_Scene")
            {
                // The character select manager is the source for coins, flags and the chosen
                // character here. GameObject.Find returns null if no object has this name, and the
                // GetComponent call then throws.
                PlayerSelect_Scr playerSelect_Scr = GameObject.Find("CharacterSelect_Manager").GetComponent<PlayerSelect_Scr>();
                systemData.plyCoins = playerSelect_Scr.ply_Coins;

                systemData.boughtPly_1 = playerSelect_Scr.bought_ply_1;
                systemData.boughtPly_2 = playerSelect_Scr.bought_ply_2;
                systemData.boughtPly_3 = playerSelect_Scr.bought_ply_3;
                systemData.boughtPly_4 = playerSelect_Scr.bought_ply_4;
                systemData.boughtPly_5 = playerSelect_Scr.bought_ply_5;
                systemData.boughtPly_6 = playerSelect_Scr.bought_ply_6;
                systemData.boughtPly_7 = playerSelect_Scr.bought_ply_7;
                systemData.boughtPly_8 = playerSelect_Scr.bought_ply_8;
                systemData.boughtPly_9 = playerSelect_Scr.bought_ply_9;
                systemData.boughtPly_10 = playerSelect_Scr.bought_ply_10;
                systemData.boughtPly_11 = playerSelect_Scr.bought_ply_11;
                systemData.boughtPly_12 = playerSelect_Scr.bought_ply_12;
                systemData.boughtPly_13 = playerSelect_Scr.bought_ply_13;
                systemData.boughtPly_14 = playerSelect_Scr.bought_ply_14;
                systemData.boughtPly_15 = playerSelect_Scr.bought_ply_15;
                systemData.boughtPly_16 = playerSelect_Scr.bought_ply_16;
                systemData.boughtPly_17 = playerSelect_Scr.bought_ply_17;
                systemData.boughtPly_18 = playerSelect_Scr.bought_ply_18;
                systemData.boughtPly_19 = playerSelect_Scr.bought_ply_19;
                systemData.boughtPly_20 = playerSelect_Scr.bought_ply_20;
                systemData.boughtPly_21 = playerSelect_Scr.bought_ply_21;
                systemData.boughtPly_22 = playerSelect_Scr.bought_ply_22;
                systemData.boughtPly_23 = playerSelect_Scr.bought_ply_23;

                systemData.chosenCharacter = playerSelect_Scr.chosen_Character;
            }
            /*VIDEO SCENE WORK*/
            else if (thisScene_Name == "Video_Scene")
            {
                // Coins come from the video manager, while the flags and chosen character are
                // whatever this component's fields hold, which Load fills in this scene.
                systemData.plyCoins = GameObject.Find("Video_Manager").GetComponent<Video_Scr>().player_Coins;
                systemData.chosenCharacter = chosenCharacter;
                systemData.boughtPly_1 = boughtPly_1;
                systemData.boughtPly_2 = boughtPly_2;
                systemData.boughtPly_3 = boughtPly_3;
                systemData.boughtPly_4 = boughtPly_4;
                systemData.boughtPly_5 = boughtPly_5;
                systemData.boughtPly_6 = boughtPly_6;
                systemData.boughtPly_7 = boughtPly_7;
                systemData.boughtPly_8 = boughtPly_8;
                systemData.boughtPly_9 = boughtPly_9;
                systemData.boughtPly_10 = boughtPly_10;
                systemData.boughtPly_11 = boughtPly_11;
                systemData.boughtPly_12 = boughtPly_12;
                systemData.boughtPly_13 = boughtPly_13;
                systemData.boughtPly_14 = boughtPly_14;
                systemData.boughtPly_15 = boughtPly_15;
                systemData.boughtPly_16 = boughtPly_16;
                systemData.boughtPly_17 = boughtPly_17;
                systemData.boughtPly_18 = boughtPly_18;
                systemData.boughtPly_19 = boughtPly_19;
                systemData.boughtPly_20 = boughtPly_20;
                systemData.boughtPly_21 = boughtPly_21;
                systemData.boughtPly_22 = boughtPly_22;
                systemData.boughtPly_23 = boughtPly_23;
            }
            /*LEVEL SCENE WORK*/
            else if (GameObject.Find("LevelManager") != null)
            {
                // Reached in a scene other than the tutorial, character select and video scenes
                // when an object named LevelManager exists. The character comes from MainPlayer,
                // the coins from PlayerManager, and the flags from this component.
                systemData.chosenCharacter = GameObject.Find("MainPlayer").GetComponent<PlayerJoystick_Script>().chosenPlyer;
                systemData.plyCoins = GameObject.Find("PlayerManager").GetComponent<PlayerManager>().ply_Coins;
                systemData.boughtPly_1 = boughtPly_1;
                systemData.boughtPly_2 = boughtPly_2;
                systemData.boughtPly_3 = boughtPly_3;
                systemData.boughtPly_4 = boughtPly_4;
                systemData.boughtPly_5 = boughtPly_5;
                systemData.boughtPly_6 = boughtPly_6;
                systemData.boughtPly_7 = boughtPly_7;
                systemData.boughtPly_8 = boughtPly_8;
                systemData.boughtPly_9 = boughtPly_9;
                systemData.boughtPly_10 = boughtPly_10;
                systemData.boughtPly_11 = boughtPly_11;
                systemData.boughtPly_12 = boughtPly_12;
                systemData.boughtPly_13 = boughtPly_13;
                systemData.boughtPly_14 = boughtPly_14;
                systemData.boughtPly_15 = boughtPly_15;
                systemData.boughtPly_16 = boughtPly_16;
                systemData.boughtPly_17 = boughtPly_17;
                systemData.boughtPly_18 = boughtPly_18;
                systemData.boughtPly_19 = boughtPly_19;
                systemData.boughtPly_20 = boughtPly_20;
                systemData.boughtPly_21 = boughtPly_21;
                systemData.boughtPly_22 = boughtPly_22;
                systemData.boughtPly_23 = boughtPly_23;

            }

            // The whole object is serialized in memory first and written in one call, replacing
            // any previous file.
            formatter.Serialize(memoryStream, systemData);
            File.WriteAllBytes(Application.persistentDataPath + "/SystemsPart.prt", memoryStream.ToArray());
        }
    }

    public void Load()
    {
        // With no save file Load does nothing, leaving every scene value and field as it was.
        if (File.Exists(Application.persistentDataPath + "/SystemsPart.prt"))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            MemoryStream memoryStream = new MemoryStream(File.ReadAllBytes(Application.persistentDataPath + "/SystemsPart.prt"));
            // Deserialize consults SaveDataBinder for each named type and throws when one is
            // refused. The cast throws InvalidCastException if the root object is some other
            // allowed type. Neither is caught here, so Load stops before touching the scene.
            Tutorial_Manager systemData = (Tutorial_Manager)formatter.Deserialize(memoryStream);

            /*CHARACTER SELECTION SAVES*/
            if (thisScene_Name == "CharacterSelect_Scene")
            { 
                PlayerSelect_Scr playerSelect_Scr = GameObject.Find("CharacterSelect_Manager").GetComponent<PlayerSelect_Scr>();
                // Zero or negative saved coins fall back to the manager's ply_Basic_Coins. For
                // example, a saved 0 gives ply_Basic_Coins and a saved 150 gives 150.
                if (systemData.plyCoins > 0)
                {
                    playerSelect_Scr.ply_Coins = systemData.plyCoins;
                }
                else if (systemData.plyCoins <= 0)
                {
                    playerSelect_Scr.ply_Coins = playerSelect_Scr.ply_Basic_Coins;
                }

                // Character 1 is forced to bought instead of read from the file, so it stays
                // unlocked even if the saved flag is false.
                playerSelect_Scr.bought_ply_1 = true;
                playerSelect_Scr.bought_ply_2 = systemData.boughtPly_2;
                playerSelect_Scr.bought_ply_3 = systemData.boughtPly_3;
                playerSelect_Scr.bought_ply_4 = systemData.boughtPly_4;
                playerSelect_Scr.bought_ply_5 = systemData.boughtPly_5;
                playerSelect_Scr.bought_ply_6 = systemData.boughtPly_6;
                playerSelect_Scr.bought_ply_7 = systemData.boughtPly_7;
                playerSelect_Scr.bought_ply_8 = systemData.boughtPly_8;
                playerSelect_Scr.bought_ply_9 = systemData.boughtPly_9;
                playerSelect_Scr.bought_ply_10 = systemData.boughtPly_10;
                playerSelect_Scr.bought_ply_11 = systemData.boughtPly_11;
                playerSelect_Scr.bought_ply_12 = systemData.boughtPly_12;
                playerSelect_Scr.bought_ply_13 = systemData.boughtPly_13;
                playerSelect_Scr.bought_ply_14 = systemData.boughtPly_14;
                playerSelect_Scr.bought_ply_15 = systemData.boughtPly_15;
                playerSelect_Scr.bought_ply_16 = systemData.boughtPly_16;
                playerSelect_Scr.bought_ply_17 = systemData.boughtPly_17;
                playerSelect_Scr.bought_ply_18 = systemData.boughtPly_18;
                playerSelect_Scr.bought_ply_19 = systemData.boughtPly_19;
                playerSelect_Scr.bought_ply_20 = systemData.boughtPly_20;
                playerSelect_Scr.bought_ply_21 = systemData.boughtPly_21;
                playerSelect_Scr.bought_ply_22 = systemData.boughtPly_22;
                playerSelect_Scr.bought_ply_23 = systemData.boughtPly_23;

                playerSelect_Scr.chosen_Character = systemData.chosenCharacter;
            }
            /*VIDEO SCENE WORK*/
            else if (thisScene_Name == "Video_Scene")
            {
                // Unlike the character select branch, coins are copied as saved with no fallback,
                // so a saved 0 stays 0. The flags land in this component's fields for the next
                // Save.
                GameObject.Find("Video_Manager").GetComponent<Video_Scr>().player_Coins = systemData.plyCoins;
                chosenCharacter = systemData.chosenCharacter;
                boughtPly_1 = systemData.boughtPly_1;
                boughtPly_2 = systemData.boughtPly_2;
                boughtPly_3 = systemData.boughtPly_3;
                boughtPly_4 = systemData.boughtPly_4;
                boughtPly_5 = systemData.boughtPly_5;
                boughtPly_6 = systemData.boughtPly_6;
                boughtPly_7 = systemData.boughtPly_7;
                boughtPly_8 = systemData.boughtPly_8;
                boughtPly_9 = systemData.boughtPly_9;
                boughtPly_10 = systemData.boughtPly_10;
                boughtPly_11 = systemData.boughtPly_11;
                boughtPly_12 = systemData.boughtPly_12;
                boughtPly_13 = systemData.boughtPly_13;
                boughtPly_14 = systemData.boughtPly_14;
                boughtPly_15 = systemData.boughtPly_15;
                boughtPly_16 = systemData.boughtPly_16;
                boughtPly_17 = systemData.boughtPly_17;
                boughtPly_18 = systemData.boughtPly_18;
                boughtPly_19 = systemData.boughtPly_19;
                boughtPly_20 = systemData.boughtPly_20;
                boughtPly_21 = systemData.boughtPly_21;
                boughtPly_22 = systemData.boughtPly_22;
                boughtPly_23 = systemData.boughtPly_23;
            }
            /*LEVEL SCENE WORK*/
            else if (GameObject.Find("LevelManager") != null)
            {
                // Pushes the saved character and coins onto the level's player objects and keeps
                // the flags here, so a Save from this level writes them back unchanged; the
                // chosenCharacter field is not touched.
                GameObject.Find("MainPlayer").GetComponent<PlayerJoystick_Script>().chosenPlyer = systemData.chosenCharacter;
                GameObject.Find("PlayerManager").GetComponent<PlayerManager>().ply_Coins = systemData.plyCoins;
                boughtPly_1 = systemData.boughtPly_1;
                boughtPly_2 = systemData.boughtPly_2;
                boughtPly_3 = systemData.boughtPly_3;
                boughtPly_4 = systemData.boughtPly_4;
                boughtPly_5 = systemData.boughtPly_5;
                boughtPly_6 = systemData.boughtPly_6;
                boughtPly_7 = systemData.boughtPly_7;
                boughtPly_8 = systemData.boughtPly_8;
                boughtPly_9 = systemData.boughtPly_9;
                boughtPly_10 = systemData.boughtPly_10;
                boughtPly_11 = systemData.boughtPly_11;
                boughtPly_12 = systemData.boughtPly_12;
                boughtPly_13 = systemData.boughtPly_13;
                boughtPly_14 = systemData.boughtPly_14;
                boughtPly_15 = systemData.boughtPly_15;
                boughtPly_16 = systemData.boughtPly_16;
                boughtPly_17 = systemData.boughtPly_17;
                boughtPly_18 = systemData.boughtPly_18;
                boughtPly_19 = systemData.boughtPly_19;
                boughtPly_20 = systemData.boughtPly_20;
                boughtPly_21 = systemData.boughtPly_21;
                boughtPly_22 = systemData.boughtPly_22;
                boughtPly_23 = systemData.boughtPly_23;
            }
        }
    }
}
