/*
 * Checks the MainMenu and GameOver scenes, the moves between scenes and the settings store.
 * Covered are the saved record and sign-in on the main menu, the music and effects toggles, button
 * navigation, the game-over screen after the last life, buttons that depend on the platform, and
 * PlayerPrefs persistence. State is set through PlayerPrefs, environment variables and static
 * fields before a scene loads. Results are read from scene objects, Engine.quit and
 * Application.loadedLevelName.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TheMainMenuShowsTheRecordSignsInPlaysMusicBySettingAndQuitsOnEscape()
	{
		// The record and FB_USER_ID are set before loading, so one frame later the menu shows 1234
		// and is signed in with user id 5.
		PlayerPrefs.SetInt("record", 1234);
		Environment.SetEnvironmentVariable("FB_USER_ID", "5");
		Load("MainMenu");
		Do("frames 1");
		Assert.Equal("1234", Text("record"));
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("5", FB.UserId);
		Assert.True(Find<AudioSource>("MainMenu").isPlaying);
		Do("click music", "frames 1");
		Assert.False(Find<AudioSource>("MainMenu").isPlaying);
		Do("press Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheTitleSlidesIntoPlace()
	{
		Load("MainMenu");
		// After 200 frames both title parts rest within narrow Y ranges.
		Do("frames 200");
		Assert.InRange(Y("pigeon"), 0.6f, 0.7f);
		Assert.InRange(Y("simulator"), -4f, -3.95f);
	}

	[Fact]
	public void SoundAndEffectsTogglesAreSavedAndRestoredOnTheirSprites()
	{
		Load("MainMenu");
		Assert.Equal("music_on", Sprite("music"));
		Do("click music", "click effects");
		Assert.Equal("music_off", Sprite("music"));
		Assert.Equal("effects_off", Sprite("effects"));
		Assert.False(ObjectivesManagerGUI.soundEnabled);
		// The sprites are read again after a fresh load, so the off state comes from saved
		// settings; clicking effects once more turns sound back on.
		Load("MainMenu");
		Assert.Equal("music_off", Sprite("music"));
		Assert.Equal("effects_off", Sprite("effects"));
		Do("click effects");
		Assert.True(ObjectivesManagerGUI.soundEnabled);
	}

	[Fact]
	public void StartBeginsANewGameScoresOpensTheRankingAndExitQuits()
	{
		// Score and paused are set to stale values first, so the asserts show that start clears
		// both before loading Objectives.
		ScoreManager.score = 99;
		GameStatus.paused = true;
		Load("GameOver");
		Do("click start");
		Assert.Equal("Objectives", Application.loadedLevelName);
		Assert.Equal(0, ScoreManager.score);
		Assert.False(GameStatus.paused);
		Load("MainMenu");
		Do("click scores");
		Assert.Equal("Ranking", Application.loadedLevelName);
		Do("click exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheLastLifeEndsTheGameWithItsScoreNewRecordAndWhatKilledThePlayer()
	{
		// A record of 10 and a score of 20 make 20 a new record, saved and shown, and one Hit on a
		// freshly started player loads GameOver.
		PlayerPrefs.SetInt("record", 10);
		Play();
		ScoreManager.AddScore(20);
		// deathType catapultBoy makes GameOver show the catapult_boy figure and not the cat.
		GameOver.deathType = "catapultBoy";
		Find("player").SendMessage("Hit");
		Do("frames 2");
		Assert.Equal("GameOver", Application.loadedLevelName);
		Assert.Equal("20", Text("score"));
		Assert.Equal("20", Text("record"));
		Assert.Equal(20, PlayerPrefs.GetInt("record"));
		Assert.NotNull(Find("catapult_boy"));
		Assert.Null(Find("cat"));
		Assert.True(Find<AudioSource>("GameOver").isPlaying);
	}

	[Fact]
	public void OnAWebPlayerTheExitButtonIsHidden()
	{
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Load("MainMenu");
		Assert.Null(Find("exit"));
		Load("GameOver");
		Assert.Null(Find("exit"));
	}

	[Fact]
	public void SettingsSurviveARestartAndTheGuiFollowsTheScreensShape()
	{
		// An unset music key reads as true with no default, and the explicit default false is
		// returned as given.
		Assert.True(PlayerPrefsX.GetBool("music"));
		Assert.False(PlayerPrefsX.GetBool("music", false));
		PlayerPrefsX.SetBool("music", false);
		PlayerPrefs.Save();
		// The read after reassigning path still returns false, so the saved value persists across
		// it.
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.False(PlayerPrefsX.GetBool("music", true));
		Screen.width = 1000;
		Assert.Equal(1000f, ScreenUtils.width);
	}
}
