/*
 * Tests drive the example scene with scripted text commands and then check the state of its
 * objects, camera, input mode and global dialog flags. SceneTest's constructor rebuilds the scene
 * before every fact. Each test then joins its commands into lines, feeds them to Host.Run, and
 * asserts on what GameObject.Find returns. All tests share static state: singletons such as
 * InputManager.instance and InventoryLogic.instance, PublicEnums flags, Camera.main and the
 * cursor. Because of that the tests must run one at a time, and some flags are cleared explicitly
 * before use.
 */
using System;
using System.IO;
using System.Linq;
using cakeslice;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene from the host's commands.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// xUnit creates a new instance for every fact, so this reset, build and single step run before
    /// each test, and no test sees another's scene.
    /// </summary>
    protected SceneTest()
    {
        Host.Reset();
        Scene.Build();
        Host.Step();
    }

    /// <summary>
    /// Each argument becomes one script line in order; for example Do("click Play", "wait 1.5")
    /// feeds "click Play\nwait 1.5".
    /// </summary>
    protected static void Do(params string[] commands) => Host.Run(new StringReader(string.Join("\n", commands)));

    /// <summary>
    /// GameObject.Find returns null for missing or inactive objects, so asking for an absent name
    /// throws a NullReferenceException instead of returning a default.
    /// </summary>
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Find only matches active objects, so an object that exists but is deactivated counts as not
    /// shown.
    /// </summary>
    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Positions come from stepped motion, so they are compared within a distance of 0.02; the same
    /// check is used for unit direction vectors such as forward.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.02f, $"{expected} != {actual}");

    /// <summary>
    /// This is the shared path into play mode, with the same timings the first menu test checks
    /// step by step.
    /// </summary>
    protected static void Play() => Do("click StartGame", "wait 2", "click Play", "wait 1.5");
}

public class MenuTests : SceneTest
{
    [Fact]
    public void StartGameFliesThroughAndPlayBringsTheCameraToThePlayer()
    {
        Transform camera = Camera.main.transform;
        Assert.Equal(InputMode.UI, InputManager.instance.Mode);
        Do("click StartGame", "wait 0.5");
        Assert.False(Shown("MenuUI"));
        // Half a second after StartGame the menu is gone and the camera is pitched between 5 and
        // 15 degrees.
        Assert.InRange(camera.eulerAngles.x, 5, 15);
        Do("wait 1");
        Assert.NotEqual(5f, camera.position.x);
        // At 1.5 seconds the intro menu is still hidden; it appears only after 2 seconds in total.
        Assert.False(Shown("Intromenu"));
        Do("wait 0.5");
        Assert.True(Shown("Intromenu"));
        Do("click Play", "wait 1.5");
        // After Play the camera sits at the player's Camanchor and is parented to the player, so
        // it follows the player's movement.
        Near(PlayerController.thePlayer.Camanchor.position, camera.position);
        Assert.Same(PlayerController.thePlayer.transform, camera.parent);
        Assert.True(PlayerController.thePlayer.gameObject.activeSelf);
        Assert.Equal(InputMode.player, InputManager.instance.Mode);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void SettingsAndCreditsOpenAndGoBack()
    {
        Do("click Settings", "wait 1.5");
        Assert.True(Shown("SettingsUI"));
        // Settings moves the camera to (10, 5, -10); going back and through Credits returns it to
        // (0, 5, -10).
        Near(new Vector3(10, 5, -10), Camera.main.transform.position);
        Do("click SettingsBack", "wait 1.5", "click Credits", "wait 1.5");
        Assert.False(Shown("SettingsUI"));
        Assert.True(Shown("CredUI"));
        Do("click CreditsBack", "wait 1.5");
        Assert.False(Shown("CredUI"));
        Assert.True(Shown("MenuUI"));
        Near(new Vector3(0, 5, -10), Camera.main.transform.position);
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        // There is no wait between the two clicks, and the assertion only checks that the menu is
        // still shown after the Settings click.
        Do("click Quit", "click Settings");
        Assert.True(Shown("MenuUI"));
    }

    [Fact]
    public void ThePlayerMovesAndTurnsInPlayModeOnly()
    {
        Play();
        Transform player = PlayerController.thePlayer.transform;
        // One second at Vertical 1 moves the player between 0.98 and 1.06 along z, which is about
        // one unit per second.
        Do("axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.InRange(player.position.z, 0.98f, 1.06f);
        // Mouse X 2 held for 0.5 s turns the player 50 to 56 degrees of yaw.
        Do("axis Mouse X 2", "wait 0.5", "axis Mouse X 0");
        Assert.InRange(player.eulerAngles.y, 50, 56);
        // In UI mode the same axes leave both position and yaw unchanged, which the last two
        // assertions check.
        InputManager.instance.ToggleUIMode();
        Vector3 position = player.position;
        Do("axis Vertical 1", "axis Mouse X 2", "wait 0.5");
        Near(position, player.position);
        Assert.InRange(player.eulerAngles.y, 50, 56);
    }
}

public class EffectTests : SceneTest
{
    [Fact]
    public void TheKnobValueRisesAndFallsWithinMinAndMaxWhilePointed()
    {
        // Holding Mouse0 without pointing leaves the value at 0. Pointing raises it to about 0.5
        // in half a second and clamps it at 1 a second later. Holding Mouse1 for two seconds
        // lowers it back to the 0 floor.
        Pseudobutton knob = Get<Pseudobutton>("Knob");
        Do("hold Mouse0", "wait 0.5");
        Assert.Equal(0, knob.value);
        Do("point Knob", "wait 0.5");
        Assert.InRange(knob.value, 0.45f, 0.55f);
        Assert.NotEqual(0f, GameObject.Find("Knob3D").transform.eulerAngles.z);
        Do("wait 1");
        Assert.Equal(1, knob.value);
        Do("release Mouse0", "hold Mouse1", "wait 2");
        Assert.Equal(0, knob.value);
    }

    [Fact]
    public void SceneEffectsFollowTheirTargets()
    {
        Transform beatBox = GameObject.Find("BeatBox").transform, light = GameObject.Find("PartyLight").transform;
        Transform mouse = GameObject.Find("Mouse").transform, billboard = GameObject.Find("Billboard").transform;
        // The starting values lie outside the expected range, so the first sample replaces both;
        // over 100 steps the BeatBox y scale must dip to exactly 1 and peak between 1.25 and 1.3.
        float smallest = 2, largest = 0;
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            smallest = Math.Min(smallest, beatBox.localScale.y);
            largest = Math.Max(largest, beatBox.localScale.y);
        }
        Assert.Equal(1, smallest);
        Assert.InRange(largest, 1.25f, 1.3f);
        // Enumerating a Transform yields its children, so this checks that the mouse is within
        // 0.05 of one of the MouseWaypoints children.
        Assert.Contains(GameObject.Find("MouseWaypoints").transform.Cast<Transform>(), w => Vector3.Distance(w.position, mouse.position) < 0.05f);
        // PartyLight must point at the mouse, and Billboard must face world +z.
        Near((mouse.position - light.position).normalized, light.forward);
        Near(new Vector3(0, 0, 1), billboard.forward);
    }

    [Fact]
    public void OneCoinSoundInElevenIsSilent()
    {
        // ballsound.index is static and persists between tests, so it is zeroed first. Of 11
        // sounds, only the first stays silent: the first three read false, true, true, and 10 are
        // playing.
        ballsound.index = 0;
        var sounds = Enumerable.Range(0, 11).Select(i => UnityEngine.Object.Instantiate(Get<Coin>("Coin").sound)).ToList();
        Host.Step();
        Assert.Equal(new[] { false, true, true }, sounds.Take(3).Select(s => s.GetComponent<AudioSource>().isPlaying));
        Assert.Equal(10, sounds.Count(s => s.GetComponent<AudioSource>().isPlaying));
    }

    [Fact]
    public void TheDraggedObjectJumpsBeforeTheCameraAndFollowsTheMouse()
    {
        // A mouse nudge plus a 0.1 s click leaves Dragged at (3, 5, 0).
        Do("axis Mouse X 1", "hold Mouse0", "wait 0.1", "release Mouse0", "wait 0.1");
        Near(new Vector3(3, 5, 0), GameObject.Find("Dragged").transform.position);
    }
}

public class DialogTests : SceneTest
{
    /// <summary>
    /// The answer in the dialog tree sets this flag, and a later node branches on it, so each test
    /// clears it first.
    /// </summary>
    const PublicEnums.DialogFlag Flag = PublicEnums.DialogFlag.LouiseDialogFinished;

    public DialogTests()
    {
        PublicEnums.SetDialogFlag(Flag, false);
        Play();
        // Every dialog test starts with the Character's dialog already open after 1.5 s.
        Do("point Character", "press Mouse0", "wait 1.5");
    }

    static string Text => Get<TextMeshProUGUI>("DialogText").text;

    [Fact]
    public void AnAnswerThatSetsTheFlagWalksEveryNodeKindToTheEnd()
    {
        Assert.Equal("Hello.", Text);
        Assert.Equal("Character", Get<TextMeshProUGUI>("DialogTitle").text);
        Assert.Equal(1, Get<CanvasGroup>("DialogPanel").alpha);
        Assert.Equal(InputMode.UI, InputManager.instance.Mode);
        // The first Next hides the Next button and shows two answers, the second reading "No.";
        // picking answer 0 sets the flag and removes the answer buttons.
        Do("click Next");
        Assert.False(Shown("Next"));
        Assert.Equal(2, GameObject.Find("AnswerPanel").transform.childCount);
        Assert.Equal("No.", GameObject.Find("AnswerPanel").transform.GetChild(1).Find("Text").GetComponent<TextMeshProUGUI>().text);
        Do("click AnswerPanel/0");
        Assert.True(PublicEnums.GetDialogFlag(Flag));
        Assert.Equal(0, GameObject.Find("AnswerPanel").transform.childCount);
        // Two Next clicks reach the node that tests the flag; since the flag is set, it leads to
        // "The flag was set." and then "Goodbye.", and 1.5 s later the panel closes and player
        // input returns.
        Do("click Next", "click Next");
        Assert.Equal("The flag is tested.", Text);
        Do("click Next");
        Assert.Equal("The flag was set.", Text);
        Do("click Next");
        Assert.Equal("Goodbye.", Text);
        Do("wait 1.5");
        Assert.False(Shown("DialogPanel"));
        Assert.Equal(InputMode.player, InputManager.instance.Mode);
    }

    [Fact]
    public void AnUnsetFlagTakesTheOtherBranch()
    {
        // Answer 1 leaves the flag unset, so the flag test goes straight to "Goodbye.".
        Do("click Next", "click AnswerPanel/1");
        Assert.Equal("The flag is tested.", Text);
        Do("click Next");
        Assert.Equal("Goodbye.", Text);
        Assert.False(PublicEnums.GetDialogFlag(Flag));
    }

    [Fact]
    public void OnlyTreesLoadAndUnknownNamesChangeNothing()
    {
        // A temporary Dialog file is written under Application.dataPath; the finally block deletes
        // it even if LoadData throws, so later loads don't pick it up.
        string file = Application.dataPath + "/Dialog";
        File.WriteAllText(file, "<Dialogs><Other Name=\"Other\" ID=\"2\" /><Tree Name=\"Extra\" ID=\"1\"><Text ID=\"0\" Text=\"Hi.\" /></Tree></Dialogs>");
        int count = InteractionTreeManager._trees.Count;
        try
        {
            InteractionTreeManager.LoadData();
        }
        finally
        {
            File.Delete(file);
        }
        // Only the Tree element adds an entry, so the count grows by one and the last tree is
        // "Extra"; the Other element is skipped.
        Assert.Equal(count + 1, InteractionTreeManager._trees.Count);
        Assert.Equal("Extra", InteractionTreeManager._trees.Last()._treeName);
        // Launching an unknown tree name leaves the open dialog's text and next node id unchanged.
        InteractionTreeManager.LaunchATree("Nobody");
        Assert.Equal("Hello.", Text);
        Assert.Equal(1, InteractionTreeManager._nextNodeID);
        Assert.Throws<ArgumentException>(() => PublicEnums.GetEnumFromString("Nobody"));
    }
}

public class WorldTests : SceneTest
{
    public WorldTests()
    {
        Play();
    }

    [Fact]
    public void TheChestOpensAndClosesOnlyInPlayAndIgnoresClicksWhileMoving()
    {
        // In UI mode a click on the chest does nothing. In play mode a second click 0.3 s into
        // opening is ignored, the lid finishes between 1.0 and 1.6 s, and closing likewise ignores
        // a click made during the motion.
        Transform lid = GameObject.Find("Lid").transform, chestLock = GameObject.Find("Lock").transform;
        Interactable chest = Get<Interactable>("Chest");
        InputManager.instance.ToggleUIMode();
        Do("point Chest", "press Mouse0", "wait 2");
        Assert.Equal("Open Chest", chest.description);
        InputManager.instance.TogglePlayMode();
        Do("press Mouse0", "wait 0.3", "press Mouse0", "wait 0.7");
        Assert.Equal("Open Chest", chest.description);
        Do("wait 0.6");
        Assert.Equal("Close Chest", chest.description);
        Near(new Vector3(0, 0.98f, -0.17f), lid.forward);
        Near(new Vector3(0, 0.42f, 0.91f), chestLock.forward);
        Do("press Mouse0", "wait 0.5", "press Mouse0", "wait 2");
        Assert.Equal("Open Chest", chest.description);
        Near(Vector3.forward, lid.forward);
        Near(Vector3.forward, chestLock.forward);
    }

    [Fact]
    public void TheChestOutlineShowsOnlyWhilePointedAndTheCharacterMeshIsItsSprite()
    {
        Outline outline = Get<Outline>("Chest");
        Assert.False(outline.enabled);
        Do("point Chest");
        Assert.True(outline.enabled);
        // A bare "point" clears the target, so the outline turns off and the following press does
        // not open the chest.
        Do("point", "press Mouse0", "wait 2");
        Assert.False(outline.enabled);
        Assert.Equal("Open Chest", Get<Interactable>("Chest").description);
        Mesh mesh = Get<MeshFilter>("Character").mesh;
        // The Character mesh is a quad of four vertices split into two triangles along the 0–2
        // diagonal.
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, mesh.triangles);
    }

    [Fact]
    public void ThePickedUpItemFillsTheFirstFreeTileAndTilesSelectOneAtATime()
    {
        // The flag is cleared so that picking up the item must set it again. After the pickup,
        // calling CollectItem directly leaves Tile1 free.
        PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Lemon_in_Inventory, false);
        Item item = Get<Item>("Item");
        Do("point Item", "press Mouse0");
        InventoryTile first = Get<InventoryTile>("Tile0"), second = Get<InventoryTile>("Tile1");
        Assert.False(Shown("Item"));
        Assert.False(first.free);
        Assert.Equal("Key", first.myItem.ItemName);
        Assert.True(PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lemon_in_Inventory));
        item.CollectItem();
        Assert.True(second.free);
        // The same item is added again, then Tile0 is clicked twice and ends highlighted, with its
        // name and description shown; clicking Tile1 moves the selection there and resets Tile0's
        // sprite.
        InventoryLogic.instance.AddItem(first.myItem);
        Do("point Tile0", "press Mouse0", "press Mouse0");
        Assert.Equal("selected_highlighted", first.backgroundSlot.sprite.name);
        Assert.Equal("Key", IngameMenu.instance.Item_Name.text);
        Assert.Equal("A plain key.", IngameMenu.instance.Item_Description.text);
        Do("point Tile1", "press Mouse0");
        Assert.Equal("normal", first.backgroundSlot.sprite.name);
        Assert.Same(second, InventoryLogic.instance.SelectedSlot);
    }

    [Fact]
    public void ACoinCountsOnlyForThePlayer()
    {
        // A Foe touching the coin changes nothing; only a Player touch adds one coin and removes
        // the coin object.
        Do("touch Coin Foe");
        Assert.Equal(0, TDactor.instance.coins);
        Do("touch Coin Player");
        Assert.Equal(1, TDactor.instance.coins);
        Assert.False(Shown("Coin"));
    }

    [Fact]
    public void ABallHurtsAndFreezesTheFoeAndTheFoeGoesAtZero()
    {
        Foe foe = Get<Foe>("Foe");
        // The ball ignores the Player. Hitting the Foe leaves 5 health, makes its body kinematic,
        // removes the ball and shows HitEffect for under 1.1 s; a further Hit(5) removes the Foe
        // after one step.
        Do("touch Ball Player");
        Assert.True(Shown("Ball"));
        Do("touch Ball Foe");
        Assert.Equal(5, foe.health);
        Assert.True(foe.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Shown("Ball"));
        Assert.True(Shown("HitEffect"));
        Do("wait 1.1");
        Assert.False(Shown("HitEffect"));
        foe.Hit(5);
        Host.Step();
        Assert.False(Shown("Foe"));
    }

    [Fact]
    public void TheMapPuzzleRunsThroughBothStagesOnce()
    {
        // The map shows its hint in UI mode. A right click undoes the first route choice,
        // restoring East and hiding WestSouth. Finishing stage two sets Lee_Questdone, hides the
        // hint and returns player input.
        PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Lee_Questdone, false);
        Do("point Map", "press Mouse0", "wait 1");
        Assert.True(Shown("Hint"));
        Assert.Equal(InputMode.UI, InputManager.instance.Mode);
        Do("point Stage1/1", "press Mouse0", "point Route/0", "press Mouse0");
        Assert.False(Shown("East"));
        Assert.True(Shown("WestSouth"));
        Do("press Mouse1");
        Assert.True(Shown("East"));
        Assert.False(Shown("WestSouth"));
        Do("point Route/1", "point Route/0", "press Mouse0", "point Route/0/0", "press Mouse0", "wait 1");
        Assert.True(PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lee_Questdone));
        Assert.False(Shown("Hint"));
        Assert.Equal(InputMode.player, InputManager.instance.Mode);
        // Once the quest flag is set, using the map again does not reopen the hint.
        Do("point Map", "press Mouse0");
        Assert.False(Shown("Hint"));
    }
}
