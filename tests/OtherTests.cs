/*
 * Drives scenes through a test host and checks the tutorial steps, audio sources, splash fade,
 * doors, border wall, GUI scale and tetrahedron mesh. Each test opens a scene or builds an object,
 * calls the scene's scripts directly, advances frames, then asserts on object names, tags,
 * transforms, cameras or playing source indices.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial and the other scripts.
public class OtherTests : GameTest
{
    [Fact]
    public void TutorialStepsShowTheirFramesAndDoEachStep()
    {
        // A fresh tutorial shows only the first frame and no start button.
        Open("Tutorial_Scene");
        Tutorial_Scr tutorial = Get<Tutorial_Scr>("TutorialManager");
        CameraControl_Script camera = Get<CameraControl_Script>("MainCamera");
        Assert.Null(Find("Start_Btn(Clone)"));
        Assert.Equal(new[] { "Tut_1" }, GameObject.FindGameObjectsWithTag("Tut").Select(f => f.name));

        // Each ShowTutorial call advances one step, so the frame tagged "Tut" changes from Tut_1
        // to Tut_2.
        tutorial.ShowTutorial();
        Assert.Equal(new[] { "Tut_2" }, GameObject.FindGameObjectsWithTag("Tut").Select(f => f.name));
        Assert.True(camera.pauseButton.activeSelf);

        // The camera is moved to the origin first, so the next assert proves this step puts it
        // back at its starting place.
        Vector3 camStart = camera.transform.position;
        camera.transform.position = Vector3.zero;
        tutorial.ShowTutorial();
        Assert.Equal(camStart, camera.transform.position);
        Assert.False(camera.pauseButton.activeSelf);
        Assert.NotNull(Find("MoveHandle"));
        Assert.Null(Find("RotHandle"));
        Assert.Equal(1, Time.timeScale);

        tutorial.ShowTutorial();
        Assert.NotNull(Find("RotHandle"));

        // The player is moved away first, so the reset to (0, 0, -5) two steps later can be seen.
        Find("MainPlayer").transform.position = new Vector3(7, 0, 7);
        tutorial.ShowTutorial();
        tutorial.ShowTutorial();
        Assert.Equal(new Vector3(0, 0, -5), Find("MainPlayer").transform.position);
        Assert.Null(Find("MoveHandle"));
        // Steps five, six and seven hand the view from MainCamera to Camera1, to Camera2, then
        // back to MainCamera.
        Assert.True(Get<Camera>("Camera1").enabled);
        Assert.False(Get<Camera>("MainCamera").enabled);

        tutorial.ShowTutorial();
        Assert.True(Get<Camera>("Camera2").enabled);
        Assert.False(Get<Camera>("Camera1").enabled);

        tutorial.ShowTutorial();
        Assert.True(Get<Camera>("MainCamera").enabled);
        Assert.False(Get<Camera>("Camera2").enabled);
        Assert.NotNull(Find("MoveHandle"));

        // The bolt is retagged before the last three steps, which then end the tutorial.
        Find("Bolt").tag = "UsedBolt";
        for (int i = 0; i < 3; i++) tutorial.ShowTutorial();
        // One frame lets the removed objects go before they are checked.
        Host.Frame(Dt);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Tut"));
        Assert.All(new[] { "Ok_Button", "Tutorial_Bkg", "TutorialDoor", "Bolt" }, name => Assert.Null(Find(name)));
        Assert.True(camera.pauseButton.activeSelf);
        // Only the source index is checked, not which sound it holds.
        Assert.Contains(9, Playing("Audio_Effects"));
    }

    [Fact]
    public void TheTutorialEndsInCharacterSelectAndItsGuardsFaceThePlayer()
    {
        Open("Tutorial_Scene");
        Vector3 player = Find("MainPlayer").transform.position, guard = Find("Guard_1").transform.position;
        // The expected rotation looks toward the player with the height difference set to zero, so
        // only the guard's yaw is compared.
        Assert.Equal(Quaternion.LookRotation(new Vector3(player.x - guard.x, 0, player.z - guard.z)).eulerAngles, Find("Guard_1").transform.eulerAngles);
        // One frame after the call, the "Tutorial" key is saved and the scene has changed.
        Get<Tutorial_Scr>("TutorialManager").ChangeScenes_SetUp();
        Host.Frame(Dt);
        Assert.True(PlayerPrefs.HasKey("Tutorial"));
        Assert.Equal("CharacterSelect_Scene", Scene);
    }

    [Fact]
    public void TheTutorialPadsFollowTheTouchThatPressedThem()
    {
        Open("Tutorial_Scene");
        Tutorial_Scr tutorial = Get<Tutorial_Scr>("TutorialManager");
        // Three steps are run because, as in the first test, RotHandle only appears after the
        // third call.
        for (int i = 0; i < 3; i++) tutorial.ShowTutorial();
        Move_Scr pads = Get<Move_Scr>("TutorialManager");
        Touch first = new Touch { position = new Vector2(100, 100), phase = TouchPhase.Stationary };
        Host.SetTouches(first);
        pads.Move_Touched("Down");
        Host.Frame(Dt);
        Assert.Equal(new Vector3(100, 100, 0), Find("MoveHandle").transform.position);

        // The second touch has fingerId 1 and a new position, while the move handle stays on the
        // first touch at (100, 100).
        Host.SetTouches(first, new Touch { fingerId = 1, position = new Vector2(300, 200), phase = TouchPhase.Began });
        pads.Rot_Touched("Down");
        Host.Frame(Dt);
        Assert.Equal(new Vector3(100, 100, 0), Find("MoveHandle").transform.position);
        Assert.Equal(new Vector3(300, 200, 0), Find("RotHandle").transform.position);

        // The first finger lifts while the second stays down and moves on.
        Host.SetTouches(new Touch { phase = TouchPhase.Ended }, new Touch { fingerId = 1, position = new Vector2(300, 200) });
        pads.Move_Touched("Up");
        // Only finger 1 is left, now at index 0, and the rotate handle follows it to (350, 250).
        Host.SetTouches(new Touch { fingerId = 1, position = new Vector2(350, 250), phase = TouchPhase.Moved });
        Host.Frame(Dt);
        Assert.Equal(new Vector3(350, 250, 0), Find("RotHandle").transform.position);
    }

    [Fact]
    public void EachSoundPlaysItsOwnSource()
    {
        Open("MainMenu");
        // Opening the main menu plays source 1 by itself.
        Assert.Equal(new[] { 1 }, Playing("Audio_Effects"));

        Open("Alley");
        string[] effects = { "CameraRotate", "BlopSound", "WallHit", "GlassBreak", "Boing", "Correct", "Bell", "Btn_Aud1", "Electric", "ChangeWeap" };
        // Each name in order plays the next source, so after i + 1 calls sources 0 to i are all
        // playing.
        for (int i = 0; i < effects.Length; i++)
        {
            Get<AudioEffects_Scr>("Audio_Effects").PlayEffect(effects[i]);
            Assert.Equal(Enumerable.Range(0, i + 1), Playing("Audio_Effects"));
        }
        Get<AudioHurt_Scr>("Audio_Hurt").PlayHurt();
        Assert.Single(Playing("Audio_Hurt"));
        string[] weapons = { "Handgun", "Shotgun", "Katana", "Crossbow" };
        for (int i = 0; i < weapons.Length; i++)
        {
            Get<AudioWeap_Scr>("Audio_Weapons").PlayWeapSound(weapons[i]);
            Assert.Equal(Enumerable.Range(0, i + 1), Playing("Audio_Weapons"));
        }

        Open("Splash");
        // Here "Knife" plays no source, while "Handgun" plays source 0.
        Get<Audio_Script>("Audio_Manager").PlayWeaponSound("Knife");
        Assert.Empty(Playing("Audio_Manager"));
        Get<Audio_Script>("Audio_Manager").PlayWeaponSound("Handgun");
        Assert.Equal(new[] { 0 }, Playing("Audio_Manager"));
    }

    [Fact]
    public void TheSplashFadesThenLoadsTheMainMenuAndTheAdTimerRunsOut()
    {
        Host.Open("Splash");
        Host.Frame(1f);
        GameObject fade = Find("StartFade");
        Assert.Equal(Scenes.ScreenCenter, fade.transform.position);
        Assert.Equal(1.2f, fade.transform.localScale.x, 4);
        Frames(100);
        // Unity's == reports a destroyed object as null even though the reference is still held,
        // so Assert.Null would not work here.
        Assert.True(fade == null);
        Assert.Equal("Splash", Scene);
        Host.Frame(100f);
        Assert.Equal("MainMenu", Scene);
        Ad_Timer_Scr ads = Get<Ad_Timer_Scr>("Ad_Timer");
        // Right after the main menu loads no ad may be shown, and after a 6000 second frame one
        // may.
        Assert.False(ads.canShowAd);
        Host.Frame(6000f);
        Assert.True(ads.canShowAd);
    }

    [Fact]
    public void DoorsOpenTowardTheSideAskedAndCloseBack()
    {
        StartLevel();
        Door_Scr door1 = Get<Door_Scr>("Door_1"), door2 = Get<Door_Scr>("Door_2");
        Assert.False(door1.GetComponent<MeshRenderer>().enabled);
        // Fifty frames of 0.1 seconds give five seconds, and both doors reach a y angle of 270
        // whichever side is asked.
        for (int i = 0; i < 50; i++)
        {
            door1.OpenDoor("DoorSide_1");
            door2.OpenDoor("DoorSide_2");
            Host.Frame(0.1f);
        }
        Assert.Equal(270, door1.transform.localEulerAngles.y, 1);
        Assert.Equal(270, door2.transform.localEulerAngles.y, 1);

        // Closing turns door 2 back to 180 degrees.
        door2.StartCoroutine(door2.Close_Door());
        Frames(1000, 1f);
        Assert.Equal(180, door2.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void TheBorderWallRemovesOnlyArrows()
    {
        Open("Alley");
        GameObject arrow = new GameObject("ArrowClone"), rock = new GameObject("Rock");
        // Both fake objects are sent through the wall's trigger handler with a collider, but only
        // the one named "ArrowClone" is destroyed.
        foreach (GameObject thing in new[] { arrow, rock }) Find("BorderWall").SendMessage("OnTriggerEnter", thing.AddComponent<BoxCollider>());
        Host.Frame(Dt);
        Assert.True(arrow == null);
        Assert.NotNull(Find("Rock"));
    }

    [Fact]
    public void GuiScaleFollowsTheScreensWidthOverHeight()
    {
        // At 1000 by 500 the width over height is 2, and the expected y scale of 0.2 is twice the
        // x scale of 0.1.
        Host.SetScreen(1000, 500);
        Open("Alley");
        Assert.Equal(new Vector3(0.1f, 0.2f, 1), Get<PlayerJoystick_Script>("MainPlayer").moveFrame.transform.localScale);
    }

    [Fact]
    public void TetrahedronRebuildsWithSeparateOrSharedVertices()
    {
        Tetrahedron tetra = new GameObject("Tetrahedron").AddComponent<Tetrahedron>();
        tetra.Rebuild();
        Mesh mesh = tetra.GetComponent<MeshFilter>().sharedMesh;
        // With separate vertices, each of the four faces gets its own three, giving 12 vertices
        // indexed 0 to 11 in order.
        Assert.Equal(12, mesh.vertices.Length);
        Assert.Equal(Enumerable.Range(0, 12), mesh.triangles);
        tetra.sharedVertices = true;
        tetra.Rebuild();
        // With shared vertices the mesh keeps four corners and one uv each, yet still has 12
        // triangle indices for four faces.
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(12, mesh.triangles.Length);
        Assert.Equal(4, mesh.uv.Length);
    }
}
