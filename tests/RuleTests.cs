/*
 * Checks the game's rules end to end. Each test seeds saved preferences, launches the scene,
 * advances simulated time and taps objects, then asserts on PlayerPrefs, header labels, the game
 * manager's food lists and the playing audio. The tests cover how saved values are clamped and
 * reset, how experience thresholds move with the level, and how food types and counts follow rates
 * and a cap. They also cover catch-up food for time away, endings and the level-11 battle, a
 * resumed item, and taps blocked by fades and popups. Tests with two setups unload the scene
 * before seeding again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: saving, experience, food, catch-up, endings, items.</summary>
public class RuleTests : GameTestBase
{
	/// <summary>
	/// Builds a tick count for a moment iSeconds before now, as a string, because the last-appear
	/// time is seeded as text. A tick is 100 ns, so a second is 10,000,000 ticks, and 300 subtracts
	/// 3,000,000,000. The long literal keeps that product from overflowing int.
	/// </summary>
	private static string ticksAgo(int iSeconds)
	{
		return (DateTime.Now.Ticks - iSeconds * 10000000L).ToString();
	}

	[Fact]
	public void SavedDataRules()
	{
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 5 }, { "Money", 30 }, { "Item", 2 }, { "Audio", 2 }, { "Review", 1 } });
		launch();
		PPMng pp = gcPP;
		// The level only rises.
		pp.setPPNowLv(3);
		Assert.Equal(5, PlayerPrefs.GetInt("NowLv"));
		pp.setPPNowLv(6);
		Assert.Equal(6, PlayerPrefs.GetInt("NowLv"));
		// Money floors at 0.
		pp.setPPReduceMoneyMinus(50);
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.Equal(0, pp.iHaveMoney);
		// Adds 40 to the floored money, so the reset below can show that money survives.
		pp.setPPAddMoneyPlus(40);
		// An unknown battle state is saved as 0.
		pp.setPPLastBattleState(7);
		Assert.Equal(0, PlayerPrefs.GetInt("LastBattleState"));
		// The reset keeps money, items, sound and review.
		pp.setPPResetGameData();
		Assert.Equal(1, PlayerPrefs.GetInt("NowLv"));
		Assert.Equal(0, PlayerPrefs.GetInt("Opening"));
		Assert.Equal(40, PlayerPrefs.GetInt("Money"));
		Assert.Equal(2, PlayerPrefs.GetInt("Item"));
		Assert.Equal(2, PlayerPrefs.GetInt("Audio"));
		Assert.Equal(1, PlayerPrefs.GetInt("Review"));
		assertNoErrors();
	}

	[Fact]
	public void ExpThresholdsFollowTheLevelAndTheTopStaysFull()
	{
		// 859 is one below the level-4 threshold of 860.
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 4 }, { "Exp", 859 } });
		launch();
		Assert.Equal("859/860", label("Header/Status/ExpTxt"));
		onlyNormalFood();
		// Waits just past one 30-second food interval, so the first food is on screen.
		wait(31f);
		tap(gcGame.listFoodAppear[0].goObj);
		wait(8f);
		// 859 + 3 passes 860: level 5 with 2 carried over.
		Assert.Equal(5, PlayerPrefs.GetInt("NowLv"));
		Assert.Equal("2/1220", label("Header/Status/ExpTxt"));
		EngineLoop.UnloadScene();

		// Level 12 with no saved Exp still shows the threshold on both sides of the label and a
		// full bar.
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 12 } });
		launch();
		Assert.Equal("4860/4860", label("Header/Status/ExpTxt"));
		Assert.Equal(1f, find("Header/Status/Exp").GetComponent<UISprite>().fillAmount);
		assertNoErrors();
	}

	[Fact]
	public void FoodTypesFollowTheRatesAndStopAtTheMaximum()
	{
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 2 } });
		launch();
		// With only the R rate nonzero, every food drawn is type 2 and is counted under Food2.
		gcGame.iFoodNRate = 0;
		gcGame.iFoodRRate = 1;
		gcGame.iFoodSRRate = 0;
		gcGame.iFoodMaxNum = 3;
		wait(31f);
		Assert.Equal(2, gcGame.listFoodAppear[0].iFoodType);
		Assert.Equal(1, PlayerPrefs.GetInt("Food2"));

		// While an item works, its own rates and the shorter interval apply.
		gcGame.iFoodNRateItem = 0;
		gcGame.iFoodRRateItem = 0;
		gcGame.iFoodSRRateItem = 1;
		gcGame.setItemUse(new[] { DefaultDate.strZero });
		// Eleven seconds is enough for a second food under the item's shorter interval.
		wait(11f);
		Assert.Equal(3, gcGame.listFoodAppear[1].iFoodType);
		// A hundred more seconds would yield many foods, but both the list and the tagged objects
		// stop at the cap of 3.
		wait(100f);
		Assert.Equal(3, gcGame.listFoodAppear.Count);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Food").Length);
		assertNoErrors();
	}

	[Fact]
	public void FoodOwedForTheTimeAwayIsAddedUpToTheMaximum()
	{
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 2 }, { "Food1", 5 }, { "LastFoorAppearTime", ticksAgo(300) } });
		launch();
		// 5 saved plus 300 s / 30 s.
		Assert.Equal(15, gcGame.listFoodAppear.Count);

		// A resume catches up from the newest food's time, and never past the maximum.
		PlayerPrefs.SetString("LastFoorAppearTime", ticksAgo(3600));
		run("pause");
		run("resume");
		// 3600 s would owe 120 foods, so the count of 20 shows the cap holding.
		Assert.Equal(20, gcGame.listFoodAppear.Count);
		EngineLoop.UnloadScene();

		// At the top level nothing is owed.
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 12 }, { "Food1", 5 }, { "LastFoorAppearTime", ticksAgo(300) } });
		launch();
		Assert.Equal(5, gcGame.listFoodAppear.Count);
		assertNoErrors();
	}

	[Fact]
	public void TheLastLevelButOneEndsInTheBattleAndARestartDuringAnEndingReplaysIt()
	{
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 11 }, { "Exp", 4858 } });
		launch();
		onlyNormalFood();
		wait(31f);
		tap(gcGame.listFoodAppear[0].goObj);
		// Steps one frame at a time until the Manager object is gone or 400 steps pass.
		for (int i = 0; i < 400 && GameObject.Find("Manager") != null; i++) wait(EngineLoop.fStep);
		// 4858 + 3 reaches 4860 at level 11, so battle state 9 is saved and the level stays at 11
		// instead of rising.
		Assert.Equal(9, PlayerPrefs.GetInt("LastBattleState"));
		Assert.Equal(11, PlayerPrefs.GetInt("NowLv"));
		Assert.Contains("Level: BlackScene", swConsole.ToString());
		EngineLoop.UnloadScene();

		// A normal ending left unfinished replays from its first epilogue, at most at level 11.
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 12 }, { "EndingState", "End1" } });
		launch();
		Assert.True(playing("BGM", "BGM3"));
		Assert.NotNull(find("BadEpilogue2"));
		Assert.Null(find("EndStart/Yes"));
		Assert.Equal(11, PlayerPrefs.GetInt("NowLv"));
		Assert.Equal("Start1", PlayerPrefs.GetString("EndingState"));
		EngineLoop.UnloadScene();

		// An unfinished Start2 ending plays BGM2 and the true epilogue, and no food appears even
		// after 60 s.
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 11 }, { "EndingState", "Start2" } });
		launch();
		Assert.True(playing("BGM", "BGM2"));
		Assert.NotNull(find("TrueEpilogue1"));
		wait(60f);
		Assert.Empty(gcGame.listFoodAppear);
		assertNoErrors();
	}

	[Fact]
	public void AnItemInUseResumesAfterARestart()
	{
		// With a rest time saved, the item is active from launch and ends somewhere between 9 and
		// 11 s later.
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 2 }, { "ItemRestTime", 50f } });
		launch();
		Assert.True(gcGame.bItemUseFlg);
		Assert.True(playing("BGM", "fever"));
		Assert.False(find("Header/Item").GetComponent<BoxCollider>().enabled);
		wait(9f);
		Assert.True(gcGame.bItemUseFlg);
		wait(2f);
		Assert.False(gcGame.bItemUseFlg);
		Assert.True(playing("BGM", "BGM1"));
		// When the item ends, the saved rest time is cleared so a later launch won't resume it.
		Assert.Equal(0f, PlayerPrefs.GetFloat("ItemRestTime"));
		assertNoErrors();
	}

	[Fact]
	public void TheFadeAndThePopUpBackgroundTakeTheTapsBeneathThem()
	{
		// Nothing is seeded, so the opening runs and its taps come first.
		launch();
		onlyNormalFood();
		tap("OPTap");
		// A second tap right after the first is refused while the fade runs.
		Assert.Equal("blocked: a fade covers the screen", Host.Execute("tap OPTap"));
		wait(1.5f);
		tap("OPTap");
		wait(1.5f);
		tap("OPTap");
		wait(2f);
		// After the third tap and its fade, Panel5 holds no children.
		Assert.Equal(0, find("Panel5").transform.childCount);

		// The help popup covers the food, the character and the header, not itself.
		GameObject goFood = gcGame.listFoodAppear[0].goObj;
		Assert.StartsWith("blocked: a popup covers", Host.Touch("OnClick", goFood));
		Assert.StartsWith("blocked: a popup covers", Host.Execute("tap Chara1/ImgChara"));
		Assert.StartsWith("blocked: a popup covers", Host.Execute("tap Header/Item"));
		tap("Help/Close");
		wait(0.5f);
		// Once the popup is closed, the same food tap goes through and exactly one food is eaten.
		tap(goFood);
		Assert.Single(gcGame.listFoodEat);
		assertNoErrors();
	}
}
