using UnityEngine;

public class Debug_Btn_Scr : MonoBehaviour {

    public void DeleteSaveFiles_Btn_Pressed() {

    }

    public void QuitGame_Btn_Pressed() {
        Application.Quit();
    }

}
