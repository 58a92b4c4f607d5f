/*
 * Runs whole scenes through the inherited Start, Do, Obj and Text helpers. Each fact starts a
 * scene by name ("1" is the main menu and "3" the level, as the Scene asserts show), feeds
 * scripted input and waits, then checks the active scene, PlayerPrefs keys and UI state. Timings
 * are checked from both sides, so a pair of waits brackets the moment a fade, load or quit must
 * happen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Menu to level and back: the loading screen, pause, death, save and load, and the fades.
public class FlowTests : TestBase
{
	/// <summary>
	/// Alpha of the Image on the Fade object: above 0.9 means the screen is still dark, and 0 means
	/// it has fully cleared.
	/// </summary>
	static float FadeAlpha => Obj("Fade").GetComponent<Image>().color.a;

	[Fact]
	public void PlayFadesOutThenOpensTheLoadingScreenWithTheTheme()
	{
		Start("1");
		// Half a second after Play, the fade is past 0.4 but the menu is still loaded and Play
		// keeps the selection; the scene changes only within the next half second.
		Do("click Play", "wait 0.5");
		Assert.True(FadeAlpha > 0.4f);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(Obj("Play"), Find<EventSystem>().currentSelectedGameObject);
		Do("wait 0.5");
		Assert.Equal("Loading", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("SavedProgress"));
		Assert.NotNull(Obj("MainMenuTheme"));
	}

	[Fact]
	public void LoadingScreenCountsUpShowsTipsAndStartsTheLevel()
	{
		Start("1", SystemLanguage.Russian);
		Do("click Play", "wait 1");
		var screen = Find<LoadingScreen>();
		// Lowered to 2 so that the forty two-second waits below can cycle through every Russian
		// tip.
		screen.adviceTime = 2;
		var seen = new System.Collections.Generic.List<string>();
		// One frame per step, with progress in thirds: 1/3 shows as 33%, 2/3 rounds to 67%, and
		// the fourth frame reaches 100%.
		for (int i = 0; i < 4; i++) { Host.Frame(); seen.Add(Text("Loading")); }
		Assert.Equal(new[] { "0%", "33%", "67%", "100%" }, seen);
		Assert.True(Obj("Start").activeSelf);
		Assert.Null(Obj("Loader"));
		var tips = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 40; i++) { Do("wait 2"); tips.Add(Text("Advice")); }
		Assert.Equal(screen.ruAdvice.OrderBy(t => t), tips.OrderBy(t => t));
		// The menu theme must still exist 0.9 s after Start and be gone once the level loads 0.2 s
		// later.
		Do("click Start", "wait 0.9");
		Assert.NotNull(Obj("MainMenuTheme"));
		Do("wait 0.2");
		Assert.Equal("Level", Scene);
		Assert.Null(Obj("MainMenuTheme"));
	}

	[Fact]
	public void PauseHidesTheGameAndItsButtonsLeave()
	{
		Start("3");
		var pause = Find<Pause>();
		Do("press Pause");
		Assert.False(pause.HUD.activeSelf || pause.input.activeSelf);
		Assert.True(pause.pause.activeSelf);
		Assert.True(Time.timeScale < 0.1f);
		Do("click Continue");
		Assert.True(pause.HUD.activeSelf && pause.input.activeSelf && !pause.pause.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Do("tap PauseButton");
		Assert.True(pause.pause.activeSelf);
		Do("click Menu", "wait 0.5");
		Assert.True(FadeAlpha > 0.4f);
		Do("wait 0.6");
		Assert.Equal("MainMenu", Scene);

		// A fresh level start checks the pause menu's Exit, which must quit within 1.1 s.
		Start("3");
		Do("press Pause", "click Exit", "wait 1.1");
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void SaveAndLoadRestoreThePlayerAcrossARestart()
	{
		Start("3");
		// Entering the level saves at once, with the player at z 0.
		Assert.Equal(1, PlayerPrefs.GetInt("SaveManagerSaved"));
		Assert.Equal(0, PlayerPrefs.GetFloat("PlayerPositionZ"));
		var player = Find<PlayerHealth>();
		Do("axis Vertical 1", "wait 1", "axis Vertical 0");
		float z = player.transform.position.z;
		player.health = 70;
		// F12 saves at z with 70 health, and the player then walks on before F5. A restored z
		// therefore proves the load used the save rather than the current position.
		Do("press F12", "axis Vertical 1", "wait 1", "axis Vertical 0", "press F5", "wait 1.1");
		Assert.Equal("Loading", Scene);
		Do("wait 0.1", "click Start", "wait 1.1");
		Assert.Equal("Level", Scene);
		Assert.Equal(z, Find<PlayerHealth>().transform.position.z, 3);
		Assert.Equal(70, Find<PlayerHealth>().health);

		// PlayerPrefs is written to a temp file, Scenes.Setup() runs, the file is read back and
		// level 3 is loaded again; the saved state must come back through that file.
		string file = Path.GetTempFileName();
		PlayerPrefs.WriteFile(file);
		Scenes.Setup();
		PlayerPrefs.ReadFile(file);
		Host.Load("3");
		File.Delete(file);
		Assert.Equal(z, Find<PlayerHealth>().transform.position.z, 3);
		Assert.Equal(70, Find<PlayerHealth>().health);
	}

	[Fact]
	public void StandingInTheDamageAreaKillsAndTheDiedScreenLeads()
	{
		Start("3");
		var player = Find<PlayerHealth>();
		// Backing into the damage area for 4.5 s and then standing 1.02 s costs 20 to 30 health,
		// and four more seconds kill.
		Do("axis Vertical -1", "wait 4.5", "axis Vertical 0", "wait 1.02");
		Assert.InRange(player.health, 70, 80);
		Do("wait 4");
		Assert.True(player.health <= 0);
		var died = Find<DiedScreen>();
		Assert.Null(died.transform.parent);
		Do("click Menu", "wait 1.1");
		Assert.Equal("MainMenu", Scene);

		// Each died-screen button starts from a fresh level: only NewGame deletes the Marker key,
		// and only Exit quits while the level stays loaded.
		foreach (var (button, scene) in new[] { ("LoadFromSave", "Loading"), ("NewGame", "Loading"), ("Exit", "Level") })
		{
			Start("3");
			PlayerPrefs.SetInt("Marker", 1);
			Find<PlayerHealth>().ApplyDamage(new object[] { 100f, Vector3.zero });
			Do("wait 0.1", "click " + button, "wait 1.1");
			Assert.Equal(scene, Scene);
			Assert.Equal(button == "NewGame", !PlayerPrefs.HasKey("Marker"));
			Assert.Equal(button == "Exit", Engine.QuitCalled);
		}
	}

	[Fact]
	public void EachSceneFadesInFromBlack()
	{
		Start("3");
		Assert.True(FadeAlpha > 0.9f, FadeAlpha.ToString());
		Do("wait 1.1");
		Assert.Equal(0, FadeAlpha);
	}
}
