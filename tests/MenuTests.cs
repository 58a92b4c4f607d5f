/*
 * Checks the main menu's language choice and its buttons. A first run maps a Russian system to
 * language 0 and any other to 1 (English), then saves that choice; later runs use the saved
 * choice. ClearProgress wipes prefs only once SavedProgress is set, and Exit quits between 0.9 and
 * 1.1 s after the click.
 */
using UnityEngine;
using Xunit;

public class MenuTests : TestBase
{
	[Theory]
	[InlineData(SystemLanguage.Russian, 0, "Играть")]
	[InlineData(SystemLanguage.German, 1, "Play")]
	public void FirstRunPicksTheSystemLanguageAndSavesIt(SystemLanguage system, int saved, string play)
	{
		Start("1", system);
		Assert.Equal(saved, PlayerPrefs.GetInt("currentLanguage", -1));
		Assert.Equal(saved, Settings.language);
		Assert.Equal(play, Text("PlayText"));
	}

	[Fact]
	public void LaterRunsKeepTheSavedLanguage()
	{
		Start("1", SystemLanguage.Russian, () => PlayerPrefs.SetInt("currentLanguage", 1));
		Assert.Equal(Language.english, Find<Localisation>().currentLanguage);
		Assert.Equal("Exit", Text("ExitText"));
	}

	[Fact]
	public void ElementShowsItsStringAndFollowsSetLanguage()
	{
		Start("1");
		Assert.Equal("Clear progress", Text("ClearProgressText"));
		// With false as its second argument, SetLanguage changes the text and Settings.language
		// while the saved currentLanguage stays 1.
		Find<Localisation>().SetLanguage(0, false);
		Host.Frame();
		Assert.Equal("Сбросить прогресс", Text("ClearProgressText"));
		Assert.Equal(0, Settings.language);
		Assert.Equal(1, PlayerPrefs.GetInt("currentLanguage"));
	}

	[Fact]
	public void ClearProgressWipesOnlyOnceProgressIsSaved()
	{
		Start("1");
		Do("click ClearProgress");
		Assert.True(PlayerPrefs.HasKey("currentLanguage"));
		PlayerPrefs.SetInt("SavedProgress", 1);
		Do("click ClearProgress");
		Assert.False(PlayerPrefs.HasKey("currentLanguage"));
	}

	[Fact]
	public void ExitQuitsAboutOneSecondLater()
	{
		Start("1");
		Do("click Exit", "wait 0.9");
		Assert.False(Engine.QuitCalled);
		Do("wait 0.2");
		Assert.True(Engine.QuitCalled);
	}
}
