// The host's part: builds each scene's objects in code, as the Unity editor holds them, and registers the prefabs.
// Art is a blank placeholder.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Every name here is registered with the same Level builder, so all maps get one identical
    /// layout.
    /// </summary>
    public static readonly string[] Maps = {
        "Alley", "Car Park", "Office", "Bank", "Bank_2", "Neighbour", "Neighbour_2", "Neighbour_3", "Neighbour_4",
        "Town", "Town_2", "Town_3", "Town_4", "Town_5", "Prision", "Airport", "Airport_2", "City", "City_2",
        "Hotel", "Hotel_2", "Hotel_3", "Ghetto", "Ghetto_2", "Ghetto_3", "Ghetto_4", "Ghetto_5", "Ghetto_6",
        "Ghetto_7", "Sewers", "LivingRoom_1", "LivingRoom_2", "LivingRoom_3", "LivingRoom_4", "LivingRoom_5",
        "LivingRoom_6", "LivingRoom_7", "Subway_1", "Bridge_1", "Bar_1", "MovieTheatre_1", "Shower_1", "TeaHouse_1" };

    /// <summary>
    /// Each name becomes a prefab at CharactersSelect/ plus the name, and the select scene builds
    /// one Player_i per name, 23 in all.
    /// </summary>
    public static readonly string[] Characters = {
        "Apache", "Mr HardCore", "Ranger", "Rogue", "Angry Baldman", "Marine", "Biker", "Punk", "Geek", "Mr Trump",
        "Beggar", "Camper", "Legend", "Swat", "Juggernaut", "Veteran", "Gamer", "Angry Oldman", "Gangster",
        "WheelChair Warrior", "Robot Cop", "Scottish Guard", "Shadow Warrior" };

    /// <summary>
    /// ScreenCenter is the middle of a 1280 by 720 screen in pixels, and HidePos lies far off
    /// screen, where frames are parked out of view.
    /// </summary>
    public static readonly Vector3 ScreenCenter = new Vector3(640, 360, 0), HidePos = new Vector3(-5000, -5000, 0);

    /// <summary>
    /// Scene names map to builder methods that Host runs when that scene loads, so no scene is
    /// built here; the prefabs, though, are built now and then taken out of the world by
    /// RegisterPrefab.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Splash", Splash);
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("CharacterSelect_Scene", CharacterSelect);
        Host.RegisterScene("Video_Scene", Video);
        Host.RegisterScene("Tutorial_Scene", Tutorial);
        foreach (string map in Maps) Host.RegisterScene(map, Level);

        GameObject start = Obj("Start_Btn");
        start.AddComponent<StartBtn_Scr>();
        Host.RegisterPrefab("1_CanvasResource/Start_Btn", start);
        GameObject quick = Obj("QuickTutorial_frame");
        quick.AddComponent<QuickTutorial_Scr>();
        // The child must be added before RegisterPrefab, which walks the hierarchy at that moment;
        // a child added afterwards would stay in the world.
        Obj("DontRemindImage", quick).AddComponent<Image>();
        Host.RegisterPrefab("1_CanvasResource/QuickTutorial_frame", quick);
        GameObject won = Obj("MissionAccomplished");
        won.AddComponent<MissionAccomplished_scr>();
        Host.RegisterPrefab("1_CanvasResource/MissionAccomplished", won);
        GameObject died = Obj("PlayerDied_Btn");
        died.AddComponent<PlayerDied_Scr>();
        Host.RegisterPrefab("1_CanvasResource/PlayerDied_Btn", died);
        Host.RegisterPrefab("1_CanvasResource/Loading_frame", Obj("Loading_frame"));
        // Each character prefab gets the same hip, legs, arms, head and body as the players built
        // in the scenes.
        foreach (string name in Characters)
        {
            GameObject character = Obj(name);
            Body(character);
            Host.RegisterPrefab("CharactersSelect/" + name, character);
        }
    }

    /// <summary>
    /// SetParent keeps the local values and localPosition is set afterwards, so x, y and z are
    /// always relative to the parent, or world values for a root object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The two markers are roots, not children of the canvas, so their positions are the plain
    /// pixel values; the canvas stays at the origin and is returned so UI can be hung under it.
    /// </summary>
    static GameObject Canvas()
    {
        Obj("ScreenCenter_Pos", null, "Untagged", ScreenCenter.x, ScreenCenter.y);
        Obj("Hide_Pos", null, "Untagged", HidePos.x, HidePos.y);
        return Obj("Canvas");
    }

    /// <summary>
    /// Adds the given number of AudioSources, then one script chosen by name; any name not listed,
    /// such as Audio_Manager in the splash, gets Audio_Script.
    /// </summary>
    static void Audio(string name, int sources)
    {
        GameObject audio = Obj(name);
        for (int i = 0; i < sources; i++) audio.AddComponent<AudioSource>();
        if (name == "Audio_Effects") audio.AddComponent<AudioEffects_Scr>();
        else if (name == "Audio_Weapons") audio.AddComponent<AudioWeap_Scr>();
        else if (name == "Audio_Hurt") audio.AddComponent<AudioHurt_Scr>();
        else audio.AddComponent<Audio_Script>();
    }

    static T UI<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component
    {
        // Returns the added component, not its object.
        return Obj(name, parent, "Untagged", x, y).AddComponent<T>();
    }

    // A screen texture at viewport units, kept square on screen.
    static GameObject Pad(string name, GameObject parent, float x, float y)
    {
        // For example, MoveFrame at (0.15, 0.25) is centred on pixel (192, 180) of a 1280 by 720
        // screen, where the example's drag starts.
        GameObject pad = Obj(name, parent, "Untagged", x, y);
        pad.AddComponent<GUITexture>();
        pad.AddComponent<GUIAspectRatioScale>();
        return pad;
    }

    static void Legs(GameObject owner)
    {
        // Hip stands 0.5 above the owner, with the legs 0.2 to each side of it, all in the owner's
        // local space.
        GameObject hip = Obj("Hip", owner, "Untagged", 0, 0.5f);
        Obj("Leg1", hip, "Untagged", -0.2f);
        Obj("Leg2", hip, "Untagged", 0.2f);
    }

    static void Body(GameObject owner)
    {
        Legs(owner);
        // Arms, head and body all sit at local height 1, one unit above the owner's origin.
        foreach (string part in new[] { "Arms", "Head", "Body" }) Obj(part, owner, "Untagged", 0, 1);
    }

    static void Splash()
    {
        // The splash needs only the centre marker, with no canvas and no hide position.
        Obj("ScreenCenter_Pos", null, "Untagged", ScreenCenter.x, ScreenCenter.y);
        Obj("Splash").AddComponent<Splash_Scr>();
        Obj("Ad_Timer").AddComponent<Ad_Timer_Scr>();
        Obj("StartFade").AddComponent<StartFade_Scr>();
        Audio("Audio_Manager", 1);
    }

    static void MainMenu()
    {
        GameObject canvas = Canvas();
        Audio("Audio_Effects", 10);
        // The three menu buttons share the MenuBtns tag.
        foreach (string button in new[] { "Start_Btn", "Refresh_Btn", "Quit_Btn" }) Obj(button, canvas, "MenuBtns");
        foreach (string frame in new[] { "RefreshFrame", "RefreshDoneFrame", "QuitFrame" })
        {
            // Each frame starts parked at HidePos; RefreshDoneFrame gets a Done_Btn where the
            // other two get a Cancel_Btn, and all three get an Okay_Btn.
            GameObject f = Obj(frame, canvas, "Untagged", HidePos.x, HidePos.y);
            Obj(frame == "RefreshDoneFrame" ? "Done_Btn" : "Cancel_Btn", f);
            Obj("Okay_Btn", f);
        }
        GameObject menu = Obj("MainMenu_Manager");
        menu.AddComponent<MainMenu_Scr>();
        menu.AddComponent<Debug_Btn_Scr>();
    }

    static void CharacterSelect()
    {
        Obj("SaveLoad").AddComponent<SaveLoad_Scr>();
        GameObject canvas = Canvas();
        Audio("Audio_Effects", 10);
        // Cam's offset from the origin, (0, 2, -10), matches each CamLocation's offset from its
        // player.
        Obj("Cam", null, "Untagged", 0, 2, -10).AddComponent<Camera>();
        for (int i = 1; i <= Characters.Length; i++)
        {
            // Players are tagged Player and spaced 10 apart along x, from Player_1 at x 10 to
            // Player_23 at x 230.
            GameObject player = Obj("Player_" + i, null, "Player", i * 10);
            Body(player);
            Obj("CamLocation", player, "Untagged", 0, 2, -10);
        }
        // These are the texts the example reads back after browsing: name, weapons and price.
        foreach (string text in new[] { "YourCoins_Txt", "CharacterName_Txt", "WeaponsName_Txt", "Price_Txt" }) UI<Text>(text, canvas);
        foreach (string button in new[] { "Next_Btn", "Buy_Btn", "Left_Btn", "Right_Btn", "Back_Btn" }) Obj(button, canvas);
        // Both frames start at HidePos; the example prints their positions after the buy and next
        // presses.
        Obj("NotEnoughCoinsInfo_Frame", canvas, "Untagged", HidePos.x, HidePos.y);
        Obj("TutorialAsk_Frame", canvas, "Untagged", HidePos.x, HidePos.y);
        Obj("CharacterSelect_Manager").AddComponent<PlayerSelect_Scr>();
    }

    static void Video()
    {
        Obj("SaveLoad").AddComponent<SaveLoad_Scr>();
        Canvas();
        Audio("Audio_Effects", 10);
        // The example reads the coin count from this Video_Scr after loading the save.
        Obj("Video_Manager").AddComponent<Video_Scr>();
    }

    // Every map is built alike: the player, the camera and its buttons, the joysticks, zombies, loot, the goal and an NPC.
    static void Level()
    {
        // The save object, the canvas and three audio objects with 10, 4 and 2 sources are built
        // ahead of the level objects.
        Obj("SaveLoad").AddComponent<SaveLoad_Scr>();
        GameObject canvas = Canvas();
        Audio("Audio_Effects", 10);
        Audio("Audio_Weapons", 4);
        Audio("Audio_Hurt", 2);

        GameObject level = Obj("LevelManager");
        level.AddComponent<Manager_Scr>();
        level.AddComponent<Anim_Scr>();
        level.AddComponent<Effects_Scr>();
        Loot_Manager loot = level.AddComponent<Loot_Manager>();
        // The loot manager's two sprites are blank and only named.
        loot.lootArrow_Sprt = new Sprite { name = "LootArrow" };
        loot.lootChicken_Sprt = new Sprite { name = "LootChicken" };

        GameObject status = Obj("PlayerStatus_Info", canvas);
        UI<Text>("PlayerCoins_Txt", status);
        // CoinPos marks a point near the top right of a 1280 by 720 screen, while the coin add and
        // minus texts start parked at HidePos.
        Obj("CoinPos", canvas, "Untagged", 1100, 650);
        UI<Text>("CoinAdd", canvas, HidePos.x, HidePos.y);
        UI<Text>("CoinMinus", canvas, HidePos.x, HidePos.y);
        GameObject pain = Obj("PlayerPain", canvas, "Untagged", HidePos.x, HidePos.y);
        pain.AddComponent<Image>();
        // The pain image's script starts disabled.
        pain.AddComponent<Pain_Scr>().enabled = false;
        GameObject info = Obj("PlayerInfo", canvas, "Untagged", 640, 600);
        info.AddComponent<PlayerInfo>();
        UI<Text>("PlayerInfo_Txt", info);

        GameObject camButtons = Obj("CamButtons");
        // The camera buttons share the CamButtons parent, which sits at the origin, while pause
        // and the joysticks are roots; each handle starts on its frame, the move pad at (0.15,
        // 0.25) and the aim pad at (0.85, 0.25) of the screen.
        Pad("ZoomIn", camButtons, 0.92f, 0.7f);
        Pad("ZoomOut", camButtons, 0.92f, 0.45f);
        Pad("Cam_Left", camButtons, 0.08f, 0.88f);
        Pad("Cam_Right", camButtons, 0.2f, 0.88f);
        Pad("PauseButton", null, 0.5f, 0.9f);
        Pad("MoveFrame", null, 0.15f, 0.25f);
        Pad("MoveHandle", null, 0.15f, 0.25f);
        Pad("RotFrame", null, 0.85f, 0.25f);
        Pad("RotHandle", null, 0.85f, 0.25f);

        Obj("StartArea", null, "Untagged", 0, 0, -5);
        GameObject manager = Obj("PlayerManager");
        manager.AddComponent<PlayerManager>();
        // MainPlayer sits under PlayerManager at the origin; its trigger box is the collider the
        // example's hand-raised triggers reach through SendMessage.
        GameObject player = Obj("MainPlayer", manager, "Player");
        player.AddComponent<BoxCollider>().isTrigger = true;
        Rigidbody body = player.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.mass = 10;
        player.AddComponent<PlayerCollision_Scr>();
        PlayerJoystick_Script joystick = player.AddComponent<PlayerJoystick_Script>();
        // The joystick script's bolt and bullet sprites are four blank, named sprites.
        joystick.crossbolt_1 = new Sprite { name = "crossbolt_1" };
        joystick.snakebolt_1 = new Sprite { name = "snakebolt_1" };
        joystick.bullet_1 = new Sprite { name = "bullet_1" };
        joystick.bullet_2 = new Sprite { name = "bullet_2" };
        Body(player);
        // Euler(90, 0, 0) tips BulletPoint over: its forward axis (0, 0, 1) turns to (0, -1, 0),
        // pointing down, and its up axis turns to the player's forward.
        Obj("BulletPoint", player, "Untagged", 0, 1, 1).transform.localRotation = Quaternion.Euler(90, 0, 0);
        Obj("RedDirect", player, "Untagged", 0, 3);

        // The camera is tagged MainCamera, set 15 up and 17 behind the origin, with a narrow 15
        // degree field of view.
        GameObject cam = Obj("MainCamera", null, "MainCamera", 0, 15, -17);
        cam.AddComponent<Camera>().fieldOfView = 15;
        cam.AddComponent<CameraControl_Script>();

        // The bolt, smoke, blood and LootGold objects all wait at y -50, below the level, and the
        // bolt's script starts disabled.
        GameObject bolt = Obj("Bolt", null, "Bolt", 0, -50);
        bolt.AddComponent<SpriteRenderer>();
        bolt.AddComponent<BoxCollider>().isTrigger = true;
        bolt.AddComponent<Bolt_scr>().enabled = false;
        Obj("SmokePart", null, "Untagged", 0, -50).AddComponent<ParticleSystem>();
        Obj("BloodPart", null, "Untagged", 0, -50).AddComponent<ParticleSystem>();
        Obj("LootGold", null, "Loot", 0, -50).AddComponent<SphereCollider>();

        Obj("EnemyManager").AddComponent<EnemyManager_Scr>();
        Obj("ZDest", null, "Untagged", 0, 0, 10);
        GameObject spawn = Obj("Z_SpawnAreas");
        spawn.AddComponent<SpawnManager_Scr>();
        // Three spawn areas stand at x -10, 0 and 10, at z 25, behind ZDest at z 10.
        for (int i = 0; i < 3; i++) Obj("Respawn_" + i, spawn, "Respawn", i * 10 - 10, 0, 25).AddComponent<MeshRenderer>();
        // Twelve zombies stand in a row at z 20, with x going from -11 to 11 in steps of 2; each
        // has a trigger box, legs and a Shad child.
        for (int i = 0; i < 12; i++)
        {
            GameObject zomb = Obj("Zombie_" + i, null, "Zomb", i * 2 - 11, 0, 20);
            zomb.AddComponent<NavMeshAgent>();
            zomb.AddComponent<BoxCollider>().isTrigger = true;
            Legs(zomb);
            Obj("Shad", zomb);
        }

        // Loot_1 at x 3 is the pickup the example triggers, while LootMain and its chicken loot
        // wait at y -50.
        Obj("Loot_1", null, "Loot", 3, 0, 0).AddComponent<SphereCollider>();
        GameObject lootMain = Obj("LootMain", null, "Untagged", 0, -50);
        lootMain.AddComponent<SphereCollider>();
        GameObject chicken = Obj("Loot_Chicken", lootMain);
        GameObject zone = Obj("LootZone", chicken, "LootItem");
        zone.AddComponent<SphereCollider>();
        Obj("LootTimer", zone).transform.localScale = new Vector3(2, 2, 1);
        Obj("LootItem", zone).AddComponent<SpriteRenderer>();
        // Two loot points stand at x -8: one at z 0 with radius 2, one at z 8 with radius 3.
        for (int i = 0; i < 2; i++) Obj("LootPoint_" + i, null, "LootPoints", -8, 0, i * 8).AddComponent<SphereCollider>().radius = 2 + i;

        // The goal lies 40 ahead of the origin, and the example raises its trigger by hand.
        Obj("GoalArea", null, "GoalArea", 0, 0, 40).AddComponent<BoxCollider>().isTrigger = true;
        GameObject npc = Obj("Npc", null, "Untagged", 10, 0, 0);
        // The agent starts disabled, and the host's Move skips disabled agents, so the NPC stays
        // put until a script enables it; NpcDest lies 20 ahead of it.
        npc.AddComponent<NavMeshAgent>().enabled = false;
        npc.AddComponent<Npc_Scr>();
        Obj("NpcMarker", npc, "Untagged", 0, 3);
        Legs(npc);
        Obj("NpcDest", null, "Untagged", 10, 0, 20);
        Obj("Wall_1", null, "Solid", -20, 0, 10).AddComponent<BoxCollider>();
        Obj("BorderWall", null, "Untagged", 0, 0, 60).AddComponent<BorderWall_Scr>();
        // Four doors stand at x 20, at z 5, 10, 15 and 20, turned 0, 180, 90 and 270 degrees about
        // y in that order.
        for (int i = 1; i <= 4; i++)
        {
            GameObject door = Obj("Door_" + i, null, "Untagged", 20, 0, i * 5);
            door.transform.localRotation = Quaternion.Euler(0, new[] { 0, 180, 90, 270 }[i - 1], 0);
            door.AddComponent<MeshRenderer>();
            door.AddComponent<Door_Scr>();
        }
    }

    static void Tutorial()
    {
        // The tutorial is a whole map plus its own objects, and Level runs first so that Find gets
        // the canvas it built.
        Level();
        GameObject canvas = GameObject.Find("Canvas");
        GameObject manager = Obj("TutorialManager");
        manager.AddComponent<Tutorial_Scr>();
        manager.AddComponent<Move_Scr>();
        // Ten Tut_ panels under the canvas share the Tut tag.
        for (int i = 1; i <= 10; i++) Obj("Tut_" + i, canvas, "Tut");
        foreach (string cam in new[] { "Camera1", "Camera2" }) Obj(cam, null, "Untagged", 0, 10, -10).AddComponent<Camera>().enabled = false;
        Obj("Ok_Button", canvas);
        Obj("Tutorial_Bkg", canvas);
        Obj("TutorialDoor", null, "Untagged", 0, 0, 5);
        GameObject guards = Obj("Guards");
        guards.AddComponent<TutorialLookPlayer_Scr>();
        // Two guards stand 10 ahead, at x -5 and x 5.
        Obj("Guard_1", guards, "Guards", -5, 0, 10);
        Obj("Guard_2", guards, "Guards", 5, 0, 10);
    }
}
