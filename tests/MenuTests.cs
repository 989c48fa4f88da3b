/*
 * Covers the main menu, the character select, the video scene and the save file through the same
 * harness. Tests call the UI handler methods directly, step a frame where a scene load must
 * complete, and then read back PlayerPrefs, the save under the test's own Data folder, and object
 * positions. A frame at Scenes.ScreenCenter counts as shown and one at Scenes.HidePos as hidden,
 * while the menu buttons are counted by their MenuBtns tag. Save seeds the file first wherever a
 * known coin count is needed.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu, the character select and the save.
public class MenuTests : GameTest
{
    static string Text(string name) { return Get<Text>(name).text; }

    [Fact]
    public void StartPutsTheLoadingFrameOnTheCanvasAndLoadsCharacterSelect()
    {
        Open("MainMenu");
        Get<MainMenu_Scr>("MainMenu_Manager").MainMenu_StartButton_Pressed();
        GameObject loading = Find("Loading_frame(Clone)");
        // The loading frame is parented under Canvas and centred straight away; the scene change
        // itself completes on the next frame.
        Assert.Equal("Canvas", loading.transform.parent.name);
        Assert.Equal(Scenes.ScreenCenter, loading.transform.position);
        Host.Frame(Dt);
        Assert.Equal("CharacterSelect_Scene", Scene);
    }

    [Fact]
    public void RefreshDeletesTheSaveAndThePrefsThenDoneBringsTheButtonsBack()
    {
        Directory.CreateDirectory(Data);
        // The file's content does not matter, only that a file exists for RefreshTheGame to
        // delete.
        File.WriteAllText(SaveFile, "old");
        PlayerPrefs.SetString("ChosenMap", "Alley");
        PlayerPrefs.SetString("Tutorial", "");
        Open("MainMenu");
        MainMenu_Scr menu = Get<MainMenu_Scr>("MainMenu_Manager");
        menu.Refresh_Show();
        Assert.Equal(Scenes.ScreenCenter, Find("RefreshFrame").transform.position);
        // While a frame is up, the three MenuBtns-tagged buttons are gone, and they come back only
        // with DoneButton_Hide.
        Assert.Empty(GameObject.FindGameObjectsWithTag("MenuBtns"));
        menu.RefreshTheGame();
        Assert.False(File.Exists(SaveFile));
        Assert.False(PlayerPrefs.HasKey("ChosenMap") || PlayerPrefs.HasKey("Tutorial"));
        Assert.Null(Find("RefreshFrame"));
        Assert.NotNull(Find("RefreshDoneFrame"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("MenuBtns"));
        menu.DoneButton_Hide();
        Assert.Null(Find("RefreshDoneFrame"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("MenuBtns").Length);
    }

    [Fact]
    public void QuitAsksFirstCancelHidesTheSelectedButtonsFrameAndOkayQuits()
    {
        Open("MainMenu");
        MainMenu_Scr menu = Get<MainMenu_Scr>("MainMenu_Manager");
        menu.Quit_Btn_Pressed();
        Assert.Equal(Scenes.ScreenCenter, Find("QuitFrame").transform.position);
        // Marks Cancel_Btn as the selected UI object; Cancel_Btn_Pressed closes the frame holding
        // the selected button.
        Host.Select(Child("QuitFrame", "Cancel_Btn"));
        menu.Cancel_Btn_Pressed();
        Assert.Null(Find("QuitFrame"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("MenuBtns").Length);
        Assert.False(Host.QuitRequested);
        menu.Quit_Btn_Pressed();
        menu.Quit_Btn_OkayPressed();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void BrowsingShowsEachCharacterStopsAtBothEndsAndIsRemembered()
    {
        Open("CharacterSelect_Scene");
        PlayerSelect_Scr select = Get<PlayerSelect_Scr>("CharacterSelect_Manager");
        // Left at the first character stays on Apache, who is owned, so Next shows and Buy hides.
        select.Left_BtnPressed();
        Assert.Equal("Apache", Text("CharacterName_Txt"));
        Assert.True(Child("Canvas", "Next_Btn").activeSelf);
        Assert.False(Child("Canvas", "Buy_Btn").activeSelf);

        select.Right_BtnPressed();
        // Mr HardCore is not owned yet, so his price shows and Buy replaces Next; the select
        // camera moves to x 20.
        Assert.Equal(new[] { "Mr HardCore", "MACHINE GUN", "COST:50" }, new[] { Text("CharacterName_Txt"), Text("WeaponsName_Txt"), Text("Price_Txt") });
        Assert.False(Child("Canvas", "Next_Btn").activeSelf);
        Assert.True(Child("Canvas", "Buy_Btn").activeSelf);
        Assert.Equal(20, Find("Cam").transform.position.x);

        // Thirty presses overshoot the list and stop on the last character, Shadow Warrior, at
        // camera x 230; reopening the scene restores him.
        for (int i = 0; i < 30; i++) select.Right_BtnPressed();
        Assert.Equal("Shadow Warrior", Text("CharacterName_Txt"));
        Assert.Equal(230, Find("Cam").transform.position.x);

        Open("CharacterSelect_Scene");
        Assert.Equal("Shadow Warrior", Text("CharacterName_Txt"));
        Assert.Equal("Shadow Warrior", Get<PlayerSelect_Scr>("CharacterSelect_Manager").chosen_Character);
    }

    [Fact]
    public void BuyingTakesThePriceAndSavesOrShowsNotEnoughCoins()
    {
        Save(120);
        Open("CharacterSelect_Scene");
        PlayerSelect_Scr select = Get<PlayerSelect_Scr>("CharacterSelect_Manager");
        select.Right_BtnPressed();
        // 120 - 50 = 70. The price label empties once the character is bought, and the reopened
        // scene shows that the purchase was saved.
        select.BuyButton_Pressed();
        Assert.True(select.bought_ply_2);
        Assert.Equal(70, select.ply_Coins);
        Assert.True(Child("Canvas", "Next_Btn").activeSelf);
        Assert.Equal("", Text("Price_Txt"));

        Open("CharacterSelect_Scene");
        select = Get<PlayerSelect_Scr>("CharacterSelect_Manager");
        Assert.True(select.bought_ply_2);
        Assert.Equal(70, select.ply_Coins);
        select.Right_BtnPressed();
        // The next character costs more than 70, so nothing is spent, and the not-enough frame
        // hides Buy until it is closed.
        select.BuyButton_Pressed();
        Assert.False(select.bought_ply_3);
        Assert.Equal(70, select.ply_Coins);
        Assert.Equal(Scenes.ScreenCenter, Find("NotEnoughCoinsInfo_Frame").transform.position);
        Assert.False(Child("Canvas", "Buy_Btn").activeSelf);
        select.Close_NotEnoughCoins();
        Assert.Equal(Scenes.HidePos, Find("NotEnoughCoinsInfo_Frame").transform.position);
        Assert.True(Child("Canvas", "Buy_Btn").activeSelf);
    }

    [Fact]
    public void NextAsksAboutTheTutorialAndNoLoadsTheChosenMapSaved()
    {
        Open("CharacterSelect_Scene");
        Get<PlayerSelect_Scr>("CharacterSelect_Manager").Next_Pressed();
        Assert.Equal(Scenes.ScreenCenter, Find("TutorialAsk_Frame").transform.position);
        // No loads the map already named by the ChosenMap pref, sets the Tutorial key and writes
        // the save.
        Get<PlayerSelect_Scr>("CharacterSelect_Manager").TutorialAskFrame_Buttons_Pressed("Tutorial_No");
        Host.Frame(Dt);
        Assert.Equal(PlayerPrefs.GetString("ChosenMap"), Scene);
        Assert.Contains(Scene, Scenes.Maps);
        Assert.True(PlayerPrefs.HasKey("Tutorial"));
        Assert.True(File.Exists(SaveFile));
    }

    [Fact]
    public void TutorialYesLoadsTheTutorialScene()
    {
        Open("CharacterSelect_Scene");
        Get<PlayerSelect_Scr>("CharacterSelect_Manager").TutorialAskFrame_Buttons_Pressed("Tutorial_Yes");
        Host.Frame(Dt);
        Assert.Equal("Tutorial_Scene", Scene);
    }

    [Fact]
    public void WithTheTutorialPrefNextLoadsTheMapAndSpentCoinsAreResetToOne()
    {
        Save(50);
        // With the Tutorial key present, Next skips the question. Spending all 50 coins leaves 0,
        // which arrives in the level as 1.
        PlayerPrefs.SetString("Tutorial", "");
        Open("CharacterSelect_Scene");
        PlayerSelect_Scr select = Get<PlayerSelect_Scr>("CharacterSelect_Manager");
        select.Right_BtnPressed();
        select.BuyButton_Pressed();
        Assert.Equal(0, select.ply_Coins);
        select.Next_Pressed();
        Frames(2);
        Assert.Equal(PlayerPrefs.GetString("ChosenMap"), Scene);
        Assert.Equal(1, Get<PlayerManager>("PlayerManager").ply_Coins);
        Assert.Equal("Mr HardCore", Get<PlayerJoystick_Script>("MainPlayer").chosenPlyer);
    }

    [Fact]
    public void ChooseMapPicksOnlyUnplayedMapsAndStartsOverWhenAllArePlayed()
    {
        // Maps 1–42 are marked played, so TeaHouse_1 (number 43, the only one left) must be
        // picked, and the count rises to 43.
        for (int i = 1; i <= 42; i++) PlayerPrefs.SetString("Map_Numb" + i, "");
        PlayerPrefs.SetString("ChosenMap", "Shower_1");
        PlayerPrefs.SetInt("PlayedMapAmnt", 42);
        Open("CharacterSelect_Scene");
        Assert.Equal("TeaHouse_1", PlayerPrefs.GetString("ChosenMap"));
        Assert.Equal(43, PlayerPrefs.GetInt("PlayedMapAmnt"));

        // With all 43 played, the record starts over: one map key is set and the count is 1. The
        // keys are numbered from 1, so Map_NumbN names Scenes.Maps[N - 1].
        Open("CharacterSelect_Scene");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayedMapAmnt"));
        int[] played = Enumerable.Range(1, 43).Where(i => PlayerPrefs.HasKey("Map_Numb" + i)).ToArray();
        Assert.Equal(Scenes.Maps[played.Single() - 1], PlayerPrefs.GetString("ChosenMap"));
    }

    [Fact]
    public void BackSavesAndLoadsTheMainMenu()
    {
        Open("CharacterSelect_Scene");
        Get<PlayerSelect_Scr>("CharacterSelect_Manager").BackToMainMenu_Pressed();
        // The file already exists before the frame is stepped, so it is written when Back is
        // pressed, not by the next scene.
        Assert.True(File.Exists(SaveFile));
        Host.Frame(Dt);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void VideoSceneSavesCoinsAndBoughtFlagsThatAFreshVideoSceneLoads()
    {
        Open("Video_Scene");
        Get<Video_Scr>("Video_Manager").player_Coins = 345;
        Get<SaveLoad_Scr>("SaveLoad").boughtPly_5 = true;
        Get<SaveLoad_Scr>("SaveLoad").Save();
        Assert.True(File.Exists(SaveFile));

        Open("Video_Scene");
        SaveLoad_Scr saveLoad = Get<SaveLoad_Scr>("SaveLoad");
        // A fresh scene holds defaults until Load. After Load, boughtPly_1 is true without being
        // set here, while boughtPly_2 stays false.
        Assert.False(saveLoad.boughtPly_5);
        saveLoad.Load();
        Assert.Equal(345, Get<Video_Scr>("Video_Manager").player_Coins);
        Assert.True(saveLoad.boughtPly_1 && saveLoad.boughtPly_5);
        Assert.False(saveLoad.boughtPly_2);
    }

    [Fact]
    public void TheSaveCarriesCoinsFlagsAndCharacterFromCharacterSelectThroughALevelToVideo()
    {
        Save(300);
        Open("CharacterSelect_Scene");
        PlayerSelect_Scr select = Get<PlayerSelect_Scr>("CharacterSelect_Manager");
        // Two presses reach Ranger, and buying him spends all 300 coins. Opening Alley directly
        // keeps that 0, whereas going through Next raises 0 to 1.
        for (int i = 0; i < 2; i++) select.Right_BtnPressed();
        select.BuyButton_Pressed();

        Open("Alley");
        Assert.Equal("Ranger", Get<PlayerJoystick_Script>("MainPlayer").chosenPlyer);
        Assert.Equal(0, Get<PlayerManager>("PlayerManager").ply_Coins);
        Assert.True(Get<SaveLoad_Scr>("SaveLoad").boughtPly_3);
        Get<PlayerManager>("PlayerManager").ply_Coins = 40;
        Get<SaveLoad_Scr>("SaveLoad").Save();

        Open("Video_Scene");
        Get<SaveLoad_Scr>("SaveLoad").Load();
        Assert.Equal(40, Get<Video_Scr>("Video_Manager").player_Coins);
        Assert.True(Get<SaveLoad_Scr>("SaveLoad").boughtPly_3);
        Get<SaveLoad_Scr>("SaveLoad").Save();

        Open("Alley");
        Assert.Equal("Ranger", Get<PlayerJoystick_Script>("MainPlayer").chosenPlyer);
    }

    [Fact]
    public void ASaveThatFailsLeavesTheLastSaveFileWhole()
    {
        Save(50);
        Open("Alley");
        // With MainPlayer inactive, Save throws, and the 50 coins saved earlier are still read
        // afterwards.
        Find("MainPlayer").SetActive(false);
        Assert.Throws<System.NullReferenceException>(() => Get<SaveLoad_Scr>("SaveLoad").Save());

        Open("CharacterSelect_Scene");
        Assert.Equal(50, Get<PlayerSelect_Scr>("CharacterSelect_Manager").ply_Coins);
    }

    [Fact]
    public void TheTutorialSceneSavesNothing()
    {
        Open("Tutorial_Scene");
        // Even an explicit Save call in Tutorial_Scene writes no file.
        Get<SaveLoad_Scr>("SaveLoad").Save();
        Assert.False(File.Exists(SaveFile));
    }

    [Fact]
    public void ASaveFileHoldingAnotherTypeIsRefusedAndANewSaveReplacesIt()
    {
        Directory.CreateDirectory(Data);
        // The file holds a BinaryFormatter stream of an ArrayList rather than the game's save
        // data. Load throws SerializationException, and after a Save, a Load runs without one.
        using (FileStream file = File.Create(SaveFile)) new BinaryFormatter().Serialize(file, new ArrayList { 1 });
        Open("Video_Scene");
        Assert.Throws<SerializationException>(() => Get<SaveLoad_Scr>("SaveLoad").Load());
        Get<SaveLoad_Scr>("SaveLoad").Save();
        Get<SaveLoad_Scr>("SaveLoad").Load();
    }

    [Fact]
    public void DebugButtonsDeleteTheSaveFileAndQuit()
    {
        Directory.CreateDirectory(Data);
        File.WriteAllText(SaveFile, "old");
        Open("MainMenu");
        Debug_Btn_Scr debug = Get<Debug_Btn_Scr>("MainMenu_Manager");
        // The debug pair deletes the save file and quits without the confirmation frames the main
        // menu uses.
        debug.DeleteSaveFiles_Btn_Pressed();
        Assert.False(File.Exists(SaveFile));
        debug.QuitGame_Btn_Pressed();
        Assert.True(Host.QuitRequested);
    }
}
