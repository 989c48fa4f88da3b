using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset engine, with the example's scenes and prefabs and its own data folder.
public abstract class GameTest : IDisposable
{
    protected const float Dt = 0.02f;
    /// <summary>
    /// A fresh folder per test keeps save files from passing between tests. Dispose deletes it.
    /// </summary>
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "mce-test-" + Guid.NewGuid().ToString("N"));
    protected string SaveFile { get { return Data + "/SystemsPart.prt"; } }

    /// <summary>
    /// Host, Time and PlayerPrefs are static, which is why tests run one at a time and each starts
    /// with Host.Reset.
    /// </summary>
    protected GameTest()
    {
        Host.Reset();
        Host.SetDataPath(Data);
        Scenes.Register();
        Host.Seed(1);
    }

    public void Dispose() { if (Directory.Exists(Data)) Directory.Delete(Data, true); }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    protected static GameObject Child(string parent, string name) { return GameObject.Find(parent).transform.Find(name).gameObject; }

    protected static void Open(string scene)
    {
        Host.Open(scene);
        Host.Frame(Dt);
    }

    protected static void Frames(int count, float seconds = Dt)
    {
        for (int i = 0; i < count; i++) Host.Frame(seconds);
    }

    // A finger at viewport units (x, y) for one frame.
    protected static void Touch(float x, float y, TouchPhase phase)
    {
        // On the 1280x720 screen, (0.85, 0.25) becomes pixel (1088, 180). The touch is cleared
        // after its frame so it does not repeat.
        Host.SetTouches(new Touch { position = new Vector2(x * Screen.width, y * Screen.height), phase = phase });
        Host.Frame(Dt);
        Host.SetTouches();
    }

    // The indexes of the object's AudioSources that are playing.
    protected static int[] Playing(string name)
    {
        AudioSource[] sources = Find(name).GetComponents<AudioSource>();
        return Enumerable.Range(0, sources.Length).Where(i => sources[i].isPlaying).ToArray();
    }

    // A save written from the character select, as the game writes it before a level.
    protected static void Save(long coins, string character = "Apache")
    {
        Open("CharacterSelect_Scene");
        PlayerSelect_Scr select = Get<PlayerSelect_Scr>("CharacterSelect_Manager");
        select.ply_Coins = coins;
        select.chosen_Character = character;
        Get<SaveLoad_Scr>("SaveLoad").Save();
    }

    protected static void StartLevel(string map = "Alley")
    {
        Open(map);
        Get<StartBtn_Scr>("Start_Btn(Clone)").StartGame();
        // One frame lets StartGame take effect before the test acts.
        Host.Frame(Dt);
    }

    // Fires a bolt with the aim stick, as a lifted finger does, and hands back the new bolt.
    protected static GameObject Fire()
    {
        Touch(0.85f, 0.25f, TouchPhase.Began);
        Touch(0.85f, 0.25f, TouchPhase.Ended);
        // The held bolt is itself named Bolt, so the last other object with the tag is taken as
        // the one just fired.
        return GameObject.FindGameObjectsWithTag("Bolt").Last(b => b.name != "Bolt");
    }
}
