/*
 * Checks the objectives: when one is earned, how progress is saved in PlayerPrefs under objective:
 * plus the key, and which objectives count as current or completed. It also covers how each
 * counter rule advances and the screens that list them. Tests drive progress through Controller
 * calls and ScoreManager.AddScore. They then read Manager.objectiveEarned, current, completed and
 * objectives, and the Progress helper.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectivesTests : GameTest
{
	// All of the level's objectives in play at once, so that each rule can be seen.
	static void PlayWithAllObjectives()
	{
		Engine.Load("Level");
		// The limit is raised after Engine.Load and before the first frame runs, so it is already
		// in place when that frame fills current.
		Manager.simultaneousObjectives = 30;
		Do("frames 1");
	}

	[Fact]
	public void AnObjectiveIsEarnedOnceAndShownWithItsSoundForDisplayTime()
	{
		Play();
		// One cat earns hit_a_cat at once and saves progress 1.
		Controller.AddCats(1);
		Assert.Equal("hit_a_cat", Manager.objectiveEarned.Key);
		Assert.Equal(1f, PlayerPrefs.GetFloat("objective:hit_a_cat"));
		Do("frames 1");
		Assert.Contains("Hit a cat (1/1)", GUI.shown);
		Assert.Single(Engine.Objects, g => g.name == "One shot audio");
		// The message and its single one-shot audio object are still there after 240 frames and
		// gone by 260.
		Do("frames 240");
		Assert.Single(Engine.Objects, g => g.name == "One shot audio");
		Do("frames 20");
		Assert.Null(Manager.objectiveEarned);
		Assert.DoesNotContain("Hit a cat (1/1)", GUI.shown);
		// A second cat earns nothing and leaves progress at 1, because the objective is already
		// earned.
		Controller.AddCats(1);
		Assert.Null(Manager.objectiveEarned);
		Assert.Equal(1f, Progress("hit_a_cat"));
	}

	[Fact]
	public void SavedProgressMovesEarnedObjectivesToCompletedAndFillsCurrent()
	{
		// Saved progress of 1 moves 1_catapult_boy to completed and out of objectives, and current
		// becomes hit_a_cat and 500_points.
		PlayerPrefs.SetFloat("objective:1_catapult_boy", 1);
		PlayerPrefs.SetFloat("objective:3000_points_any_plays", 2990);
		Play();
		Assert.Contains(Manager.completed, a => a.Key == "1_catapult_boy");
		Assert.Equal(new[] { "hit_a_cat", "500_points" }, Manager.current.Select(a => a.Key));
		Assert.DoesNotContain(Manager.objectives, a => a.Key == "1_catapult_boy");
		PlayWithAllObjectives();
		// Any-plays progress adds up from 2990: 5 points make 2995, and another 5 reach 3000 and
		// earn it, while 500_points still reads 0.
		ScoreManager.AddScore(5);
		Assert.Equal(5f, PlayerPrefs.GetFloat("objective:3000_points_any_plays") - 2990);
		ScoreManager.AddScore(5);
		Assert.Equal("3000_points_any_plays", Manager.objectiveEarned.Key);
		Assert.Equal(0f, PlayerPrefs.GetFloat("objective:500_points"));
	}

	[Fact]
	public void TargetsInARowStartAgainWhenATargetEscapes()
	{
		PlayWithAllObjectives();
		// Three birds, an escape, then one more bird: the in-a-row count restarts at 1 while the
		// total reaches 4.
		for (int i = 0; i < 3; i++) Controller.AddTargets(1, "bird");
		Controller.TargetEscaped();
		Controller.AddTargets(1, "bird");
		Assert.Equal(1f, Progress("5_targets_sequentialy"));
		Assert.Equal(4f, Progress("5_targets"));
	}

	[Fact]
	public void EachKindOfTargetCountsOnceAndACatCountsInTheAirOnly()
	{
		PlayWithAllObjectives();
		// Ground cats give no cat_on_air progress, and all_kinds_of_target counts cats only once;
		// after SetCatOnAir a cat counts, and a catapult boy completes all kinds.
		Controller.AddCats(1);
		Controller.AddCats(1);
		Assert.Equal(0f, Progress("cat_on_air"));
		Assert.Equal(1f, Progress("all_kinds_of_target"));
		Controller.SetCatOnAir(true);
		Controller.AddCats(1);
		Assert.Equal(1f, Progress("cat_on_air"));
		Controller.AddCatapultBoys(1);
		Assert.True(Manager.current.Find(a => a.Key == "all_kinds_of_target").Earned);
		Assert.Equal(2f, Progress("3_different_targets"));
	}

	[Fact]
	public void DeathsCountUntilTheFirstCatapultBoyEscapesAndSpecialHitsOnlyInSpecial()
	{
		PlayWithAllObjectives();
		// Only the two deaths before the first boy escapes count, and only the boy hit after
		// SetSpecial counts toward 10_targets_special.
		Controller.AddDeaths();
		Controller.AddDeaths();
		Controller.AddCats(1);
		Controller.SetSpecial(true);
		Controller.AddCatapultBoys(1);
		Controller.CatapultBoyEscaped();
		Controller.AddDeaths();
		Assert.Equal(2f, Progress("die_3_times_for_the_first_catapult_boy"));
		Assert.Equal(1f, Progress("10_targets_special"));
		Controller.AddHearts(2);
		Controller.AddSpecialFruits(1);
		Assert.Equal(2f, Progress("3_hearts"));
		Assert.Equal(1f, Progress("3_specials"));
	}

	[Fact]
	public void TheObjectivesSceneShowsCurrentObjectivesUntilClosed()
	{
		Load("MainMenu");
		Do("click start", "frames 1");
		Assert.Contains("Current Objectives:", GUI.shown);
		Assert.Contains("Hit a cat (0/1)", GUI.shown);
		Do("click Close", "frames 1");
		Assert.Equal("Level", Application.loadedLevelName);
		Load("Objectives");
		Do("press Horizontal", "frames 1");
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void TheLastObjectivesAreShownAndWithNoneLeftTheLevelStartsAtOnce()
	{
		Load("Objectives");
		// Saving 3000 for each entry in objectives still leaves hit_a_cat and 1_catapult_boy at
		// 0/1; saving 1 for those leaves none, so Objectives goes straight to Level.
		foreach (Achievement a in Manager.objectives) PlayerPrefs.SetFloat("objective:" + a.Key, 3000);
		Do("click Close", "frames 1");
		Load("Objectives");
		Assert.Equal(new[] { "Current Objectives:", "Hit a cat (0/1)", "1 catapult boy (0/1)", "[Close]" }, GUI.shown);
		foreach (Achievement a in Manager.current) PlayerPrefs.SetFloat("objective:" + a.Key, 1);
		Do("click Close", "frames 1");
		Load("Objectives");
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void TheObjectivesWindowsListCurrentAndCompletedWithAScrollView()
	{
		// With hit_a_cat saved as done it is listed as completed, and current fills with the next
		// two.
		PlayerPrefs.SetFloat("objective:hit_a_cat", 1);
		Load("MainMenu");
		Do("click completed_objectives", "frames 1");
		Assert.Equal(new[] { "Completed Objectives:", "Hit a cat (1/1)", "[Close]" }, GUI.shown);
		Do("click Close", "click objectives", "frames 1");
		Assert.Equal(new[] { "Current Objectives:", "1 catapult boy (0/1)", "500 points (0/500)", "[Close]" }, GUI.shown);
	}

	[Fact]
	public void TheScreenLimitFollowsTheScreensShape()
	{
		Load("Level");
		// The limit is 8 on the default screen and 10 once width is 1000.
		Assert.Equal(8f, Utils.ScreenLimit());
		Screen.width = 1000;
		Assert.Equal(10f, Utils.ScreenLimit());
	}
}
