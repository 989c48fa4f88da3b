/*
 * Drives the Alley level, plus the tutorial scene once, through the shared GameTest harness. A
 * test opens a scene and usually calls StartGame to lift the opening pause. It then feeds
 * one-frame touches or calls trigger methods on objects directly, and checks the objects, coins,
 * AudioSource indexes and prefs that result. The static helpers look objects up again by name on
 * every call, so they see what the last frame spawned or destroyed. A frame is stepped before
 * checking that a removed object is gone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// A level, run frame by frame with touches and trigger messages.
public class LevelTests : GameTest
{
    /// <summary>
    /// ActiveZombies counts only objects still tagged Zomb; a killed zombie is retagged DeadZomb
    /// and drops out of it.
    /// </summary>
    static GameObject Player { get { return Find("MainPlayer"); } }
    static long Coins { get { return Get<PlayerManager>("PlayerManager").ply_Coins; } }
    static GameObject[] ActiveZombies { get { return GameObject.FindGameObjectsWithTag("Zomb"); } }
    static void Hit(GameObject target, string other, string message = "OnTriggerEnter") { Hit(target, Find(other), message); }
    /// <summary>
    /// Stands in for a physics contact: SendMessage calls the named trigger method on every script
    /// of target, passing other's Collider as the engine would on an overlap.
    /// </summary>
    static void Hit(GameObject target, GameObject other, string message = "OnTriggerEnter") { target.SendMessage(message, other.GetComponent<Collider>()); }
    /// <summary>
    /// True when the zombie is within 0.1 units of any Respawn-tagged point, meaning a respawn has
    /// just placed it there.
    /// </summary>
    static bool AtRespawn(GameObject zomb) { return GameObject.FindGameObjectsWithTag("Respawn").Any(r => Vector3.Distance(r.transform.position, zomb.transform.position) < 0.1f); }

    [Fact]
    public void TheLevelWaitsPausedUntilStartGameShowsTheGui()
    {
        // Opening a level leaves it paused at timeScale 0 behind the quick-mission frame, with
        // none of the play GUI built yet.
        Open("Alley");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("QuickTutorial_frame(Clone)"));
        string[] gui = { "MoveHandle", "RotHandle", "PauseButton", "PlayerStatus_Info" };
        Assert.All(gui, name => Assert.Null(Find(name)));
        Get<StartBtn_Scr>("Start_Btn(Clone)").StartGame();
        Host.Frame(Dt);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains(5, Playing("Audio_Effects"));
        Assert.All(gui, name => Assert.NotNull(Find(name)));
        Assert.Null(Find("Start_Btn(Clone)"));

        // Only the key's presence counts: with it set, the next load skips the quick-mission frame
        // and shows the start button at once.
        PlayerPrefs.SetString("DontShow_QuickMission", "");
        Open("Alley");
        Assert.Null(Find("QuickTutorial_frame(Clone)"));
        Assert.NotNull(Find("Start_Btn(Clone)"));
    }

    [Fact]
    public void TheQuickMissionFrameTogglesItsPrefAndCloses()
    {
        Open("Alley");
        QuickTutorial_Scr quick = Get<QuickTutorial_Scr>("QuickTutorial_frame(Clone)");
        Image dontRemind = Get<Image>("DontRemindImage");
        Assert.False(dontRemind.enabled);
        // Each call flips both the tick image and the key, so two calls end where they began.
        quick.DontShow_QuickTutorial();
        Assert.True(dontRemind.enabled && PlayerPrefs.HasKey("DontShow_QuickMission"));
        quick.DontShow_QuickTutorial();
        Assert.False(dontRemind.enabled || PlayerPrefs.HasKey("DontShow_QuickMission"));
        quick.Close_QuickTutorial();
        Host.Frame(Dt);
        Assert.Null(Find("QuickTutorial_frame(Clone)"));
    }

    [Fact]
    public void ASubgunCharacterGetsItsBodyAndFiresDestroyBulletsWithTheHandgunSoundThatGoAtAWall()
    {
        Save(10, "Mr HardCore");
        // Opens without stepping a frame, so the player's Hip can be captured before the first
        // frame replaces the body with the chosen character's parts.
        Host.Open("Alley");
        Transform oldHip = Player.transform.Find("Hip");
        Host.Frame(Dt);
        // Compared with == rather than Assert.Null, because Unity's overloaded operator reports a
        // destroyed object as null while the reference itself stays set.
        Assert.True(oldHip == null);
        Assert.All(new[] { "Hip", "Arms", "Head", "Body" }, part => Assert.NotNull(Player.transform.Find(part)));
        Assert.Null(Find("Mr HardCore"));
        // The scene's own Bolt object takes the character's shot sprite; Fire skips that object by
        // name and returns the copy it launches.
        Assert.Same(Get<PlayerJoystick_Script>("MainPlayer").bullet_1, Get<SpriteRenderer>("Bolt").sprite);
        Get<StartBtn_Scr>("Start_Btn(Clone)").StartGame();
        GameObject bullet = Fire();
        // A subgun shot is named Destroy rather than Stick and plays weapons source 0, where the
        // default character's bow plays 3; unlike a bolt it is gone one frame after hitting a
        // wall.
        Assert.Equal("Destroy", bullet.name);
        Assert.Equal(new[] { 0 }, Playing("Audio_Weapons"));
        Hit(bullet, "Wall_1");
        Host.Frame(Dt);
        Assert.True(bullet == null);
    }

    [Fact]
    public void TheShadowWarriorGetsTheSnakeBow()
    {
        Save(10, "Shadow Warrior");
        Open("Alley");
        Assert.Same(Get<PlayerJoystick_Script>("MainPlayer").snakebolt_1, Get<SpriteRenderer>("Bolt").sprite);
        Assert.Equal(0.52f, Find("Bolt").transform.localScale.x);
    }

    [Fact]
    public void DraggingTheMoveStickTurnsThePlayerByTheStickAndCameraAndMovesIt()
    {
        StartLevel();
        // Camera yaw is 45. The drag goes from pixel (192,180), which is the stick's rest point at
        // viewport (0.15,0.25) on the 1280x720 screen, to (222,180), pointing the stick straight
        // right (90 degrees), so the player faces 45 + 90 = 135.
        Find("MainCamera").transform.rotation = Quaternion.Euler(30, 45, 0);
        Vector3 start = Player.transform.position;
        Host.SetTouches(new Touch { position = new Vector2(192, 180), phase = TouchPhase.Began });
        Host.Frame(Dt);
        Host.SetTouches(new Touch { position = new Vector2(222, 180), phase = TouchPhase.Moved });
        Frames(20);
        Assert.Equal(135, Player.transform.eulerAngles.y, 1);
        // At yaw 135 forward is about (0.71, 0, -0.71), so x grows and z shrinks; the first Hip
        // child leaving local z 0 shows the limbs moving.
        Assert.True(Player.transform.position.x > start.x && Player.transform.position.z < start.z);
        Assert.NotEqual(0, Player.transform.Find("Hip").GetChild(0).localPosition.z);
        Host.SetTouches(new Touch { position = new Vector2(222, 180), phase = TouchPhase.Ended });
        Host.Frame(Dt);
        // Lifting the finger puts the handle back at (0.15, 0.25), the viewport point where the
        // drag began.
        Assert.Equal(new Vector3(0.15f, 0.25f, 0), Find("MoveHandle").transform.position);
        Assert.False(Get<PlayerJoystick_Script>("MainPlayer").isMoving);
    }

    [Fact]
    public void LiftingTheAimStickFiresABoltThatGoesAfterTenSeconds()
    {
        StartLevel();
        // The aim stick rests at viewport (0.85, 0.25). A 0.03 move is 38.4 pixels right, enough
        // to turn the player past 10 degrees; the bolt appears only after the Ended touch.
        Touch(0.85f, 0.25f, TouchPhase.Began);
        Touch(0.88f, 0.25f, TouchPhase.Moved);
        Assert.True(Player.transform.eulerAngles.y > 10);
        Touch(0.88f, 0.25f, TouchPhase.Ended);
        GameObject bolt = Find("Stick");
        Assert.Equal("Bolt", bolt.tag);
        Assert.True(bolt.GetComponent<Bolt_scr>().enabled);
        Assert.False(bolt.GetComponent<Rigidbody>().useGravity);
        Assert.True(bolt.GetComponent<Rigidbody>().velocity.magnitude > 0);
        Assert.Equal(new[] { 3 }, Playing("Audio_Weapons"));
        // One 10 s frame is enough to outlast the bolt's ten-second lifetime.
        Host.Frame(10f);
        Assert.Null(Find("Stick"));
    }

    [Fact]
    public void CameraButtonsZoomWithinLimitsTurnRoundThePlayerAndPauseTogglesThem()
    {
        StartLevel();
        Camera cam = Get<Camera>("MainCamera");
        Assert.Null(Find("CamButtons"));
        // A tap at the top centre, pixel (640, 648), enters camera mode: the camera buttons
        // replace the move stick and the game pauses. The same tap at 480 leaves camera mode.
        Touch(0.5f, 0.9f, TouchPhase.Began);
        Assert.NotNull(Find("CamButtons"));
        Assert.Null(Find("MoveHandle"));
        Assert.Equal(0, Time.timeScale);

        // Even while paused, thirty held frames on the zoom-in spot bring the field of view to
        // 9.4–10, and thirty on the zoom-out spot bring it to 17–17.6.
        for (int i = 0; i < 30; i++) Touch(0.92f, 0.7f, TouchPhase.Stationary);
        Assert.InRange(cam.fieldOfView, 9.4f, 10f);
        for (int i = 0; i < 30; i++) Touch(0.92f, 0.45f, TouchPhase.Stationary);
        Assert.InRange(cam.fieldOfView, 17f, 17.6f);

        Vector3 player = Player.transform.position, before = cam.transform.position;
        // The left orbit button moves the camera while keeping its distance to the player to 3
        // decimals; the button at x 0.2 turns it back to within 0.01.
        Touch(0.08f, 0.88f, TouchPhase.Began);
        Assert.NotEqual(before, cam.transform.position);
        Assert.Equal(Vector3.Distance(before, player), Vector3.Distance(cam.transform.position, player), 3);
        Touch(0.2f, 0.88f, TouchPhase.Began);
        Assert.True(Vector3.Distance(before, cam.transform.position) < 0.01f);

        Touch(0.5f, 0.9f, TouchPhase.Began);
        Assert.Null(Find("CamButtons"));
        Assert.NotNull(Find("MoveHandle"));
        Assert.Equal(1, Time.timeScale);

        Vector3 offset = cam.transform.position - Player.transform.position;
        // Back in play, a touch begins at the stick's rest point and then moves 20 pixels up. The
        // player moves while the camera keeps exactly the same offset from it.
        Touch(0.15f, 0.25f, TouchPhase.Began);
        Host.SetTouches(new Touch { position = new Vector2(192, 200), phase = TouchPhase.Moved });
        Frames(5);
        Assert.NotEqual(player, Player.transform.position);
        Assert.Equal(offset, cam.transform.position - Player.transform.position);
    }

    [Fact]
    public void BoltsStickInWallsKillZombiesAndPushDeadOnes()
    {
        StartLevel();
        // Fire returns the newest Bolt-tagged copy, so a bolt already stuck and retagged UsedBolt
        // is never handed back again.
        GameObject bolt = Fire();
        Hit(bolt, "Wall_1");
        Assert.Equal("UsedBolt", bolt.tag);
        Assert.Equal(Vector3.zero, bolt.GetComponent<Rigidbody>().velocity);
        Assert.False(bolt.GetComponent<BoxCollider>().enabled || bolt.GetComponent<Bolt_scr>().enabled);
        Assert.Equal(1, Get<ParticleSystem>("SmokePart").particleCount);
        Assert.Contains(2, Playing("Audio_Effects"));
        Host.Frame(Dt);
        Assert.NotNull(Find("Stick"));

        bolt = Fire();
        // The killed zombie becomes a falling solid body with its agent off and blood added. The
        // bolt rides it as a child without its own Rigidbody, and a replacement at a respawn point
        // keeps ten active zombies.
        Hit(bolt, "Zombie_0");
        Host.Frame(Dt);
        GameObject dead = GameObject.FindGameObjectWithTag("DeadZomb");
        Assert.Same(dead.transform, bolt.transform.parent);
        Assert.Null(bolt.GetComponent<Rigidbody>());
        Assert.True(dead.GetComponent<Rigidbody>().useGravity);
        Assert.False(dead.GetComponent<Collider>().isTrigger || dead.GetComponent<NavMeshAgent>().enabled);
        Assert.Null(dead.transform.Find("Shad"));
        Assert.NotNull(dead.transform.Find("BloodPart(Clone)"));
        Assert.Equal(10, ActiveZombies.Length);
        Assert.Contains(ActiveZombies, AtRespawn);
        Assert.Single(Playing("Audio_Hurt"));

        bolt = Fire();
        // Shooting the corpse embeds a second bolt and knocks the body into motion.
        Hit(bolt, dead);
        Host.Frame(Dt);
        Assert.Same(dead.transform, bolt.transform.parent);
        Assert.Null(bolt.GetComponent<Rigidbody>());
        Assert.True(dead.GetComponent<Rigidbody>().velocity.magnitude > 0);
    }

    [Fact]
    public void ZombiesKeepTheScenesLimitWalkToZDestAndRespawnWhenTooFar()
    {
        StartLevel();
        Assert.Equal(10, ActiveZombies.Length);
        GameObject zomb = Find("Zombie_0");
        float before = Vector3.Distance(zomb.transform.position, Find("ZDest").transform.position);
        Vector3 leg = zomb.transform.Find("Hip").GetChild(0).localPosition;
        Frames(10);
        Assert.True(Vector3.Distance(zomb.transform.position, Find("ZDest").transform.position) < before);
        Assert.NotEqual(leg, zomb.transform.Find("Hip").GetChild(0).localPosition);

        // After Zombie_0 is moved to z 100, one frame is enough for no zombie to remain beyond z
        // 50, for one to stand on a respawn point, and for the total to stay at ten.
        zomb.transform.position = new Vector3(0, 0, 100);
        Host.Frame(Dt);
        Assert.Equal(10, ActiveZombies.Length);
        Assert.DoesNotContain(ActiveZombies, z => z.transform.position.z > 50);
        Assert.Contains(ActiveZombies, AtRespawn);

        Open("Tutorial_Scene");
        Assert.Single(ActiveZombies);
    }

    [Fact]
    public void ABiteTakesFiveCoinsAndLootGivesOne()
    {
        Save(20);
        StartLevel();
        // The save holds 20 coins: the bite takes 5, leaving 15, and the loot then adds 1, giving
        // 16. The biting zombie is replaced at a respawn point.
        Hit(Player, "Zombie_0");
        Assert.Equal(15, Coins);
        Assert.Equal("15", Get<Text>("PlayerCoins_Txt").text);
        Assert.NotNull(Find("coinMinus_Clone"));
        Assert.True(Get<Pain_Scr>("PainClone").enabled);
        Assert.Contains(6, Playing("Audio_Effects"));
        Assert.Equal(10, ActiveZombies.Length);
        Assert.Contains(ActiveZombies, AtRespawn);

        Hit(Player, "Loot_1");
        Host.Frame(Dt);
        Assert.Equal(16, Coins);
        Assert.Null(Find("Loot_1"));
        Assert.Null(Find("coinMinus_Clone"));
        Assert.Equal("Coin_Add", Find("coinAdd_Clone").tag);
        Assert.Contains(8, Playing("Audio_Effects"));
    }

    [Fact]
    public void StayingOnAChickenShrinksItsTimerThenPicksItUp()
    {
        Save(1);
        StartLevel();
        GameObject zone = GameObject.FindGameObjectsWithTag("LootItem").First(z => z.transform.root.name == "LootMark");
        Transform timer = zone.transform.Find("LootTimer");
        // A single OnTriggerStay already brings the timer's x scale under 2.
        Hit(Player, zone, "OnTriggerStay");
        Assert.True(timer.localScale.x < 2);
        // The loop runs at most 200 frames of 0.1 s, 20 s in all; the zone's implicit bool turns
        // false once the game destroys it, ending the loop early. The pickup takes the saved 1
        // coin to 2.
        for (int i = 0; i < 200 && zone; i++)
        {
            Hit(Player, zone, "OnTriggerStay");
            Host.Frame(0.1f);
        }
        Assert.True(zone == null);
        Assert.Equal(2, Coins);
        Assert.Contains(1, Playing("Audio_Effects"));
    }

    [Fact]
    public void CoinsReachingZeroShowPlayerDiedPauseSaveAndGoToVideo()
    {
        Save(5);
        StartLevel();
        // A bite on 5 coins leaves exactly 0, the case that ends the run.
        Hit(Player, "Zombie_0");
        Assert.Equal(0, Coins);
        Assert.NotNull(Find("playerDiedBtnClone"));
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Find("MoveHandle") ?? Find("PauseButton") ?? Find("PlayerStatus_Info"));
        Assert.False(Get<BoxCollider>("MainPlayer").enabled);
        Host.Frame(Dt);
        Assert.False(Get<EnemyManager_Scr>("EnemyManager").enabled);
        // Two frames let the scene load finish. The save written on the way holds the 0 coins that
        // Video_Scene then loads.
        Get<PlayerDied_Scr>("playerDiedBtnClone").PlayerDied_Pressed();
        Frames(2);
        Assert.Equal("Video_Scene", Scene);
        Get<SaveLoad_Scr>("SaveLoad").Load();
        Assert.Equal(0, Get<Video_Scr>("Video_Manager").player_Coins);
    }

    [Fact]
    public void TheGoalShowsMissionAccomplishedWhichStopsClearsSavesAndGoesToVideo()
    {
        Save(12);
        StartLevel();
        // The bite comes first, so the save ends up holding 12 - 5 = 7; reaching the goal then
        // clears the pain and minus markers.
        Hit(Player, "Zombie_0");
        Hit(Player, "GoalArea");
        Assert.Null(Find("MoveHandle") ?? Find("PauseButton"));
        Host.Frame(Dt);
        Assert.False(Get<EnemyManager_Scr>("EnemyManager").enabled);
        Assert.Null(Find("PainClone") ?? Find("coinMinus_Clone"));
        Assert.Contains(5, Playing("Audio_Effects"));
        Get<MissionAccomplished_scr>("playerWonClone").GoToRewards_Scene();
        Frames(2);
        Assert.Equal("Video_Scene", Scene);
        Get<SaveLoad_Scr>("SaveLoad").Load();
        Assert.Equal(7, Get<Video_Scr>("Video_Manager").player_Coins);
    }

    [Fact]
    public void LootMarksReplaceTheLootPointsAndChangeSpriteSetsArrowOrChicken()
    {
        Open("Alley");
        // After loading, no object tagged LootPoints remains. The two chicken marks sit at
        // (-8,0,0) and (-8,0,8), with trigger radii 2 and 3.
        Assert.Empty(GameObject.FindGameObjectsWithTag("LootPoints"));
        GameObject[] marks = GameObject.FindGameObjectsWithTag("LootItem").Select(z => z.transform.root.gameObject).Where(m => m.name == "LootMark").ToArray();
        Assert.Equal(new[] { new Vector3(-8, 0, 0), new Vector3(-8, 0, 8) }, marks.Select(m => m.transform.position));
        Assert.Equal(new[] { 2f, 3f }, marks.Select(m => m.GetComponent<SphereCollider>().radius));
        Loot_Manager loot = Get<Loot_Manager>("LevelManager");
        GameObject item = marks[0].transform.Find("Loot_Chicken").Find("LootZone").Find("LootItem").gameObject;
        loot.ChangeSprite(item, "Loot_Arrows");
        Assert.Same(loot.lootArrow_Sprt, item.GetComponent<SpriteRenderer>().sprite);
        loot.ChangeSprite(item, "Loot_Chicken");
        Assert.Same(loot.lootChicken_Sprt, item.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void PlayAmntCountsDownEachMinuteToZero()
    {
        StartLevel();
        // With no key, the level starts the count at 5, and it drops to 4 within the first 10 s
        // frame.
        Assert.Equal(5, PlayerPrefs.GetInt("PlayAmnt"));
        Host.Frame(10f);
        Assert.Equal(4, PlayerPrefs.GetInt("PlayAmnt"));
        // Of the six one-minute frames, four take the count from 4 to 0, and the last two show
        // that it stays at 0.
        Frames(6, 60f);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayAmnt"));

        // A stored value is used rather than reset: 2 drops to 1 in the first 10 s.
        PlayerPrefs.SetInt("PlayAmnt", 2);
        StartLevel();
        Host.Frame(10f);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayAmnt"));
    }

    [Fact]
    public void PlayerInfoShowsAMessageThenClearsItAndHidesOrShowsTheStatus()
    {
        StartLevel();
        PlayerInfo info = Get<PlayerInfo>("PlayerInfo");
        Assert.Null(Find("PlayerInfo_Txt"));
        // The message text object exists only while a message shows; a 4.1 s frame removes it and
        // leaves the text empty.
        info.Ready_Message("Find the exit");
        Assert.Equal("Find the exit", Get<Text>("PlayerInfo_Txt").text);
        Host.Frame(4.1f);
        Assert.Null(Find("PlayerInfo_Txt"));
        Assert.Equal("", info.playerInfo_Txt_Txt.text);
        Vector3 start = info.transform.position;
        // The string argument chooses the move: hide sends the status to Scenes.HidePos, and show
        // returns it to where it was.
        info.Hide_PlayerStatus_Btn("hide");
        Assert.Equal(Scenes.HidePos, info.transform.position);
        info.Hide_PlayerStatus_Btn("show");
        Assert.Equal(start, info.transform.position);
    }

    [Fact]
    public void TheNpcDropsItsMarkerAndWalksToNpcDest()
    {
        StartLevel();
        GameObject npc = Find("Npc");
        // The marker child is gone once the level runs; the NPC then walks toward NpcDest with its
        // limbs moving.
        Assert.Null(npc.transform.Find("NpcMarker"));
        float before = Vector3.Distance(npc.transform.position, Find("NpcDest").transform.position);
        Vector3 leg = npc.transform.Find("Hip").GetChild(0).localPosition;
        Frames(10);
        Assert.True(Vector3.Distance(npc.transform.position, Find("NpcDest").transform.position) < before);
        Assert.NotEqual(leg, npc.transform.Find("Hip").GetChild(0).localPosition);
    }
}
