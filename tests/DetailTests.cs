/*
 * Drives scene 3 and a Grid scene through the test host with scripted waits, axis settings,
 * presses, taps and typing. It then checks which objects are active, which scenes are loaded and
 * what the HUD and the input manager report. The walking tests lean on the fixed walking speed, so
 * each wait maps to a distance: with Vertical at 1 or -1, a wait of t seconds covers 3t units
 * forward or back. Static state is shared across steps, such as InputManager's fields,
 * Input.touches, Advertisement and the captured error stream, so the ad and error tests put theirs
 * back before they end.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// Level of detail, scene streaming, touch input and the HUD's helpers.
public class DetailTests : TestBase
{
	/// <summary>
	/// True only when Obj returns an object for the name; the asserts use that to tell whether an
	/// object is switched on.
	/// </summary>
	static bool Active(string name) => Obj(name) != null;
	static bool Loaded(string scene) => Engine.LoadedSceneNames.Contains(scene);

	// The level walks straight ahead from the spawn point, past the occluded objects (z 15), the lamp
	// and the tree (z 20) and the grove (z 25) up to the Village (z 30), 3 units a second.
	[Fact]
	public void LightsAndGroupsFollowLODSettingsAndStreamTheGroupScene()
	{
		Start("3");
		Do("wait 0.3");
		Assert.Equal((false, false), (Active("LampLight"), Active("LampLODLight")));
		Assert.Equal((false, true), (Active("VillageNear"), Active("VillageFar")));
		Assert.False(Loaded("Village"));
		// Four seconds at 3 units a second put the player 12 units along, where both lamp lights
		// are on.
		Do("axis Vertical 1", "wait 4");
		Assert.Equal((true, true), (Active("LampLight"), Active("LampLODLight")));
		// Two more seconds make 18 units: the near light stays on and the LOD light goes off.
		Do("wait 2");
		Assert.Equal((true, false), (Active("LampLight"), Active("LampLODLight")));
		Assert.False(Loaded("Village"));
		// Three more seconds make 27 units, where the near village shows and the Village scene is
		// loaded.
		Do("wait 3");
		Assert.Equal((true, false), (Active("VillageNear"), Active("VillageFar")));
		Assert.True(Loaded("Village"));
		Assert.NotNull(Obj("VillageHouse"));
		// Nine seconds back undo the 4 + 2 + 3 seconds forward, so every switch above returns to
		// its starting state and the Village's objects go with the scene.
		Do("axis Vertical -1", "wait 9", "axis Vertical 0");
		Assert.Equal((false, true), (Active("VillageNear"), Active("VillageFar")));
		Assert.False(Loaded("Village"));
		Assert.Null(Obj("VillageHouse"));
		Assert.Equal((false, false), (Active("LampLight"), Active("LampLODLight")));
		// Walking the same 27 units again loads the Village a second time.
		Do("axis Vertical 1", "wait 9");
		Assert.True(Loaded("Village"));
	}

	[Fact]
	public void OcclusionHidesWhatIsFarOrOutOfView()
	{
		Start("3");
		var rock = Obj("Rock").GetComponent<MeshRenderer>();
		Do("wait 0.3");
		// Rock is checked through its renderer's enabled flag, while the barrel and the fence are
		// checked as whole objects.
		Assert.False(Active("BarrelMesh") || Active("FenceMesh") || rock.enabled);
		// Three seconds forward, 9 units, bring all three into range.
		Do("axis Vertical 1", "wait 3", "axis Vertical 0", "wait 0.3");
		Assert.True(Active("BarrelMesh") && Active("FenceMesh") && rock.enabled);
		// Turning round on the same spot hides them again, so here only the view changes the
		// result.
		Face(180);
		Do("wait 0.3");
		Assert.False(Active("BarrelMesh") || Active("FenceMesh") || rock.enabled);
		Face(0);
		Do("wait 0.3");
		Assert.True(Active("BarrelMesh") && Active("FenceMesh") && rock.enabled);
	}

	[Fact]
	public void TreesSwitchTheirChildrenByDistanceAndView()
	{
		Start("3");
		var tree = Find<TreeLOD>();
		Do("wait 0.3");
		Assert.False(tree.GetComponent<MeshRenderer>().enabled || Active("GroveTree1") || Active("GroveTree3"));
		// At 12 units the tree shows only its far child, with its own renderer and collider off.
		Do("axis Vertical 1", "wait 4", "axis Vertical 0", "wait 0.3");
		Assert.Equal((false, false, false, true), (tree.GetComponent<MeshRenderer>().enabled, tree.GetComponent<MeshCollider>().enabled, Active("TreeDetail"), Active("TreeFar")));
		Assert.False(Active("GroveTree1"));
		// Back 9 units, at 3 units along, neither child is on.
		Do("axis Vertical -1", "wait 3", "axis Vertical 0", "wait 0.3");
		Assert.False(Active("TreeDetail") || Active("TreeFar"));
		// Forward 15 units to 18 units along: the tree's renderer, collider and detail child come
		// on, the far child goes off, and the grove trees show.
		Do("axis Vertical 1", "wait 5", "axis Vertical 0", "wait 0.3");
		Assert.Equal((true, true, true, false), (tree.GetComponent<MeshRenderer>().enabled, tree.GetComponent<MeshCollider>().enabled, Active("TreeDetail"), Active("TreeFar")));
		Assert.True(Active("GroveTree1") && Active("GroveTree3"));
		// Facing away turns off the grove trees and the tree's renderer and detail child, although
		// the distance has not changed.
		Face(180);
		Do("wait 0.3");
		Assert.False(Active("GroveTree1") || Active("GroveTree3") || tree.GetComponent<MeshRenderer>().enabled || Active("TreeDetail"));
	}

	[Fact]
	public void AdditiveLoaderFollowsDistanceAndView()
	{
		// Debug writes to Console.Error in the stub, so capturing it here lets the last assert
		// fail on any log, warning or error during the run.
		var errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		Start("3");
		Do("wait 0.1");
		Assert.False(Loaded("Bunker"));
		// At 12 units the Bunker scene is loaded and its door exists.
		Do("axis Vertical 1", "wait 4", "axis Vertical 0");
		Assert.True(Loaded("Bunker"));
		Assert.NotNull(Obj("BunkerDoor"));
		// One second back, 3 units, unloads it, and one second forward loads it again.
		Do("axis Vertical -1", "wait 1", "axis Vertical 0");
		Assert.False(Loaded("Bunker"));
		Do("axis Vertical 1", "wait 1", "axis Vertical 0");
		Assert.True(Loaded("Bunker"));
		// Facing away for 1.5 s and then back keeps the scene, while 2.1 s away unloads it, so the
		// delay before unloading lies between those two times.
		Face(180);
		Do("wait 1.5");
		Face(0);
		Do("wait 1");
		Assert.True(Loaded("Bunker"));
		Face(180);
		Do("wait 2.1");
		Assert.False(Loaded("Bunker"));
		// The final wait and the switch to the main menu also run with errors captured, so leaving
		// the level must log nothing either.
		Do("wait 2.1", "press Pause", "click Menu", "wait 1.1");
		Assert.Equal("MainMenu", Scene);
		// Standard error is restored before the assert so that later tests log normally.
		System.Console.SetError(new System.IO.StreamWriter(System.Console.OpenStandardError()) { AutoFlush = true });
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void InputManagerReadsButtonsAndTouchButtonsUnlessBlocked()
	{
		Start("3");
		var fire = Obj("FireButton").GetComponent<TouchButton>();
		// The pointer handler is called directly, with null event data, to press the button.
		fire.OnPointerDown(null);
		Do("wait 0");
		// fireSingle is on only for the first frame after the press, while fire holds until
		// OnPointerUp.
		Assert.True(InputManager.fire && InputManager.fireSingle);
		Do("wait 0");
		Assert.True(InputManager.fire && !InputManager.fireSingle);
		fire.OnPointerUp(null);
		Do("tap JumpButton");
		Assert.True(InputManager.jump && !InputManager.fire);
		Do("press Crouch");
		Assert.True(InputManager.crouch);

		// UseButton exists only while inLedderTrigger is set.
		Assert.Null(Obj("UseButton"));
		InputManager.inLedderTrigger = true;
		Do("wait 0");
		Assert.NotNull(Obj("UseButton"));
		InputManager.inLedderTrigger = false;

		Do("axis Vertical 1");
		Assert.Equal(new Vector2(0, 1), InputManager.movement);
		// Opening the inventory zeroes movement and clears crouch, although Vertical is still 1.
		Do("press Inventory");
		Assert.Equal(Vector2.zero, InputManager.movement);
		Assert.False(InputManager.crouch);
		// With the inventory closed and the pause menu open, movement stays (0, 1) rather than (1,
		// 1), and the Jump press is not seen.
		Do("click Close", "wait 0", "press Pause", "axis Horizontal 1", "press Jump");
		Assert.Equal(new Vector2(0, 1), InputManager.movement);
		Assert.False(InputManager.jump);
		Assert.True(Find<Pause>().pause.activeSelf);
	}

	[Fact]
	public void RightHalfTouchDragBecomesTheLook()
	{
		Start("3");
		// Each call replaces the touch list with one touch at height 300 and runs a frame.
		void Touch(float x, TouchPhase phase, Vector2 delta)
		{
			Input.touches.Clear();
			Input.touches.Add(new Touch { position = new Vector2(x, 300), phase = phase, deltaPosition = delta });
			Do("wait 0");
		}
		// With the stub's default width of 1280, x 300 lies in the left half, so its drag leaves
		// the look at zero.
		Touch(300, TouchPhase.Began, Vector2.zero);
		Touch(300, TouchPhase.Moved, new Vector2(1, 0));
		Assert.Equal(Vector2.zero, InputManager.look);
		Touch(300, TouchPhase.Ended, Vector2.zero);
		Touch(1000, TouchPhase.Began, Vector2.zero);
		// A delta of (1, 0.5) gives a look of (0.5, 0.25), half the delta.
		Touch(1000, TouchPhase.Moved, new Vector2(1, 0.5f));
		Assert.Equal(new Vector2(0.5f, 0.25f), InputManager.look);
		// Half of (4, 0) would be (2, 0), but the look comes back as (1, 0), so it is capped.
		Touch(1000, TouchPhase.Moved, new Vector2(4, 0));
		Assert.Equal(new Vector2(1, 0), InputManager.look);
		// Ending the touch sets the look back to zero.
		Touch(1000, TouchPhase.Ended, Vector2.zero);
		Assert.Equal(Vector2.zero, InputManager.look);

		// The drag follows its finger when a touch before it in the list ends.
		Input.touches.Clear();
		Input.touches.Add(new Touch { position = new Vector2(300, 300), phase = TouchPhase.Began });
		Input.touches.Add(new Touch { position = new Vector2(1000, 300), phase = TouchPhase.Began, fingerId = 1 });
		Do("wait 0");
		// Once the first touch is removed, the dragging finger sits at index 0; it is still
		// matched by fingerId 1 and gives the same halved look.
		Input.touches.RemoveAt(0);
		Input.touches[0] = new Touch { position = new Vector2(1000, 300), phase = TouchPhase.Moved, deltaPosition = new Vector2(1, 0.5f), fingerId = 1 };
		Do("wait 0");
		Assert.Equal(new Vector2(0.5f, 0.25f), InputManager.look);
	}

	[Fact]
	public void FpsShowsFromTwoSecondsInItsColour()
	{
		Start("3");
		// No FPS text shows after 1.9 s; by 2.9 s it reads 60 at the normal step.
		Do("wait 1.9");
		Assert.Equal("", Text("FPS"));
		Do("wait 1");
		Assert.Equal("60", Text("FPS"));
		Assert.Equal(Color.green, Obj("FPS").GetComponent<Text>().color);
		// Forty steps of 1/40 s fill one second at 40 frames a second, which turns the text
		// yellow.
		for (int i = 0; i < 40; i++) Engine.Step(1 / 40f);
		Assert.Equal(Color.yellow, Obj("FPS").GetComponent<Text>().color);
		// Twenty steps of 1/20 s make another second at 20 frames a second, so the text reads 20
		// in red.
		for (int i = 0; i < 20; i++) Engine.Step(1 / 20f);
		Assert.Equal("20", Text("FPS"));
		Assert.Equal(Color.red, Obj("FPS").GetComponent<Text>().color);
	}

	[Fact]
	public void FlickerRunsTheAlphaUpAndBack()
	{
		Start("3");
		var image = Obj("Flicker").GetComponent<Image>();
		// Alpha is near 1 after 0.98 s and near 0 after 1.96 s, so it rises and falls back within
		// about two seconds.
		Do("wait 0.98");
		Assert.True(image.color.a > 0.95f);
		Do("wait 0.98");
		Assert.True(image.color.a < 0.05f);
	}

	[Fact]
	public void MenuShowsAnAdOnlyWhenOneIsReady()
	{
		// Load(false) leaves no ad ready, so the menu in scene 1 shows none; after Load() it shows
		// one.
		Advertisement.Load(false);
		Start("1");
		Assert.Equal(0, Advertisement.shown);
		Advertisement.Load();
		Start("1");
		Assert.Equal(1, Advertisement.shown);
		// Set back to no ad, since this static state outlasts the test.
		Advertisement.Load(false);
	}

	[Fact]
	public void GridPlacesItemsInTheFirstFreePlaceAndDrawsEachOnce()
	{
		Start("Grid");
		// Field 0 takes an item's height and field 1 its width, in cells: first height 2 and width
		// 2, then height 1 and width 3.
		Do("type 0 2", "type 1 2", "click Add an Item", "type 0 1", "type 1 3", "click Add an Item");
		Do("type 0 2", "type 1 1", "click Add an Item", "type 0 3", "type 1 2", "click Add an Item", "type 0 3", "type 1 1", "click Add an Item");
		var drawn = GUI.LastFrame.Where(d => d.kind == "texture").ToList();
		// Cells are 30 pixels and the grid starts at (20, 100), so the height 1, width 3 item is
		// drawn 90x30 at (20, 160), under the 2 by 2 item.
		Assert.Equal(new[] { "(20, 100, 60x60)", "(20, 160, 90x30)", "(20, 190, 30x60)", "(20, 250, 60x90)", "(80, 190, 30x90)" }, drawn.Where(d => d.text == "Item").Select(d => d.rect.ToString()));
		// The five items cover 4 + 3 + 2 + 6 + 3 = 18 cells, and 82 cells are drawn, so no cell
		// under an item is drawn.
		Assert.Equal(82, drawn.Count(d => d.text == "Cell"));
		Do("click Clear");
		// Clearing brings back all 100 cells.
		Assert.Equal(100, GUI.LastFrame.Count(d => d.text == "Cell"));
	}
}
