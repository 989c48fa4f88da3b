// The host's part: registers the scenes and prefabs, starts at the first scene, runs frames and feeds touches,
// playing one short session through the real scripts.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame advances 0.02 s of unscaled time, and Host.Frame multiplies it by Time.timeScale,
    /// so game time stands still while the scale is 0.
    /// </summary>
    const float Dt = 0.02f;

    public static int Main()
    {
        Scenes.Register();
        // A folder per process keeps parallel runs apart, and it is deleted just before Main
        // returns.
        string data = Path.Combine(Path.GetTempPath(), "MadConvictEscape-example-" + Environment.ProcessId);
        Host.SetDataPath(data);
        Host.Seed(7);
        Host.Open("Splash");
        Step("splash");
        while (Scene() == "Splash") Host.Frame(Dt);
        Step("loaded " + Scene());

        Script<MainMenu_Scr>("MainMenu_Manager").MainMenu_StartButton_Pressed();
        // Two frames are needed here: the scene load asked for by the press runs at the end of the
        // first, and the new scene's Awake and Start run in the second.
        Frames(2);
        Step("start pressed, loaded " + Scene());

        PlayerSelect_Scr select = Script<PlayerSelect_Scr>("CharacterSelect_Manager");
        select.Right_BtnPressed();
        Step("browsed right: " + Text("CharacterName_Txt") + ", " + Text("WeaponsName_Txt") + ", " + Text("Price_Txt"));
        select.BuyButton_Pressed();
        Step("tried to buy with " + select.ply_Coins + " coin: not-enough frame at " + GameObject.Find("NotEnoughCoinsInfo_Frame").transform.position);
        select.Close_NotEnoughCoins();
        select.Left_BtnPressed();
        Step("back to " + Text("CharacterName_Txt"));
        select.Next_Pressed();
        Step("next pressed: tutorial question at " + GameObject.Find("TutorialAsk_Frame").transform.position);
        select.TutorialAskFrame_Buttons_Pressed("Tutorial_No");
        Frames(2);
        Step("answered No, loaded the map " + Scene() + ", time scale " + Time.timeScale);

        GameObject.Find("QuickTutorial_frame(Clone)").GetComponent<QuickTutorial_Scr>().Close_QuickTutorial();
        Script<StartBtn_Scr>("Start_Btn(Clone)").StartGame();
        Frames(1);
        Step("start button pressed, time scale " + Time.timeScale);

        GameObject player = GameObject.Find("MainPlayer");
        Vector3 startPos = player.transform.position;
        // (0.15, 0.25) of the screen is where Scenes.Level places the MoveFrame pad; on a 1280 by
        // 720 screen that is pixel (192, 180).
        Vector2 move = new Vector2(0.15f * Screen.width, 0.25f * Screen.height);
        Touch(move, TouchPhase.Began);
        // Each Touch call runs one frame, so the drag lasts 20 frames and moves one pixel up and
        // right each time.
        for (int i = 1; i <= 20; i++) Touch(new Vector2(move.x + i, move.y + i), TouchPhase.Moved);
        Step("dragged the move stick: player turned to " + player.transform.eulerAngles.y.ToString("0") + " degrees, moved from " + startPos + " to " + player.transform.position);
        // With no arguments the touch list is empty, so the next frame sees the stick let go.
        Host.SetTouches();
        Frames(1);

        // This is the spot of the RotFrame pad.
        Vector2 aim = new Vector2(0.85f * Screen.width, 0.25f * Screen.height);
        Touch(aim, TouchPhase.Began);
        Touch(aim, TouchPhase.Ended);
        Host.SetTouches();
        GameObject bolt = GameObject.Find("Stick");
        Vector3 boltStart = bolt.transform.position;
        Frames(5);
        Step("lifted the aim stick: a bolt flew from " + boltStart + " to " + bolt.transform.position);

        PlayerManager manager = Script<PlayerManager>("PlayerManager");
        long coins = manager.ply_Coins;
        // The host moves bodies but detects no contacts, so the trigger is raised by hand:
        // SendMessage hands the loot's collider to the player's OnTriggerEnter.
        player.SendMessage("OnTriggerEnter", GameObject.Find("Loot_1").GetComponent<Collider>());
        Frames(1);
        Step("picked up loot: coins " + coins + " -> " + manager.ply_Coins);
        // The count after the pickup is the value the save must carry into the next scene.
        coins = manager.ply_Coins;

        player.SendMessage("OnTriggerEnter", GameObject.Find("GoalArea").GetComponent<Collider>());
        Frames(1);
        Step("reached the goal: " + GameObject.Find("playerWonClone").name + " shown, the save written: " + File.Exists(data + "/SystemsPart.prt"));
        Script<MissionAccomplished_scr>("playerWonClone").GoToRewards_Scene();
        Frames(2);
        Step("loaded " + Scene());

        Script<SaveLoad_Scr>("SaveLoad").Load();
        long saved = Script<Video_Scr>("Video_Manager").player_Coins;
        Step("coins read back from the save file: " + saved);
        Directory.Delete(data, true);
        // The exit code is 0 only when the coins on Video_Manager after Load equal the count taken
        // after the pickup.
        return saved == coins ? 0 : 1;
    }

    static void Frames(int count) { for (int i = 0; i < count; i++) Host.Frame(Dt); }
    static void Step(string line) { Console.WriteLine("- " + line); }
    static string Scene() { return SceneManager.GetActiveScene().name; }
    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static T Script<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>
    /// Sets this touch as the only one and runs one frame with it; it stays set until the next
    /// SetTouches call.
    /// </summary>
    static void Touch(Vector2 position, TouchPhase phase)
    {
        Host.SetTouches(new Touch { position = position, phase = phase });
        Host.Frame(Dt);
    }
}
