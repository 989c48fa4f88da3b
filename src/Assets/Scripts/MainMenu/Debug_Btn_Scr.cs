/*
 * Menu button handlers: one deletes SystemsPart.prt from the persistent data folder if it exists,
 * and the other quits.
 */
using System.IO;
using UnityEngine;

public class Debug_Btn_Scr : MonoBehaviour {

    public void DeleteSaveFiles_Btn_Pressed() {
        if (File.Exists(Application.persistentDataPath + "/SystemsPart.prt")) {
            File.Delete(Application.persistentDataPath + "/SystemsPart.prt");
        }
    }

    public void QuitGame_Btn_Pressed() {
        Application.Quit();
    }

}
