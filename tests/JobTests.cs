/*
 * Plays the game end to end through a test host, one fact per feature. Each test seeds saved prefs
 * or launches fresh, then drives play with taps, drags, hovers and timed waits. It then checks
 * scene objects, sprite and label text, PlayerPrefs values, console output and the ads counters.
 * Some tests write gcGame fields first to force an outcome. Every test ends with assertNoErrors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played through the host as a player would.</summary>
public class JobTests : GameTestBase
{
	[Fact]
	public void FirstLaunchPlaysTheOpeningThenStartsTheGame()
	{
		// No seed is given, so the save is empty and the opening plays first.
		launch();
		Assert.True(playing("BGM", "OP"));
		Assert.NotNull(find("OP1"));
		tap("OPTap");
		wait(1.5f);
		Assert.Null(find("OP1"));
		Assert.NotNull(find("OP2"));
		Assert.Equal("3", find("OPTap").GetComponent<BtnMng>().strArrArg[0]);
		tap("OPTap");
		wait(1.5f);
		tap("OPTap");
		wait(2f);

		// After three opening taps and a 2 s wait the game scene is up. A fresh save starts at
		// level 1 with 0/140 exp, 0 money, 10 foods on the field and one item.
		Assert.True(playing("BGM", "BGM1"));
		Assert.NotNull(find("Bg1"));
		Assert.NotNull(find("Chara1"));
		Assert.Equal("levelnumber01", sprite("Header/Status/Lv"));
		Assert.Equal("0/140", label("Header/Status/ExpTxt"));
		Assert.Equal("0", label("Header/Status/MoneyTxt"));
		Assert.Equal(10, gcGame.listFoodAppear.Count);
		Assert.Equal(1, PlayerPrefs.GetInt("Item"));
		Assert.Equal("help01", sprite("Help/Contents"));
		Assert.Null(find("OPTap"));
		assertNoErrors();
	}

	[Fact]
	public void HelpPagesOnAndClosesAfterTheLast()
	{
		launch();
		// Three taps 1.5 s apart pass the opening as in the first test, and the extra 2 s lets the
		// game and its help page come up.
		for (int i = 0; i < 3; i++)
		{
			tap("OPTap");
			wait(1.5f);
		}
		wait(2f);
		tap("Help/Next");
		Assert.Equal("help02", sprite("Help/Contents"));
		tap("Help/Next");
		Assert.Equal("help03", sprite("Help/Contents"));
		// A Next on the last page closes help instead of turning it. The 0.1 s wait lets the close
		// run before the popup flag is checked.
		tap("Help/Next");
		wait(0.1f);
		Assert.Null(find("Help(Clone)"));
		Assert.Null(find("PopUpBgBlack"));
		Assert.False(gcGame.bPopUpFlg);
		assertNoErrors();
	}

	[Fact]
	public void FoodAppearsOverTimeAndARestartRebuildsIt()
	{
		startGame();
		// 31 s of play adds one food, so 10 becomes 11, and the saved Food1 count follows.
		wait(31f);
		Assert.Equal(11, gcGame.listFoodAppear.Count);
		Assert.Equal(11, PlayerPrefs.GetInt("Food1"));
		// After a restart, the list and the Food-tagged objects both match the saved 11.
		run("restart");
		Assert.Equal(11, gcGame.listFoodAppear.Count);
		Assert.Equal(11, GameObject.FindGameObjectsWithTag("Food").Length);
		assertNoErrors();
	}

	[Fact]
	public void TappedFoodIsWalkedToAndEatenInTurn()
	{
		// A saved game, tapped straight after the start, before the character's first frame.
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "Food1", 10 } });
		launch();
		onlyNormalFood();
		GameObject goFood1 = gcGame.listFoodAppear[0].goObj;
		GameObject goFood2 = gcGame.listFoodAppear[1].goObj;
		tap(goFood1);
		tap(goFood2);
		// Taps queue in order: listFoodEat holds each tapped food's iNum as a string, first tap
		// first.
		Assert.Equal(new[] { gcGame.listFoodAppear[0].iNum.ToString(), gcGame.listFoodAppear[1].iNum.ToString() }, gcGame.listFoodEat.ToArray());
		// A queued food can't be queued twice.
		Assert.Equal(goFood1.name + " does not respond", Host.Touch("OnClick", goFood1));
		wait(12f);

		// Unity's overloaded == reports a destroyed object as null, while Assert.Null would see
		// the still-held reference as non-null.
		Assert.True(goFood1 == null);
		Assert.True(goFood2 == null);
		Assert.Empty(gcGame.listFoodEat);
		// Two of the ten foods were eaten: 10 - 2 = 8.
		Assert.Equal(8, gcGame.listFoodAppear.Count);
		Assert.Equal(8, PlayerPrefs.GetInt("Food1"));
		// Two foods gave 6 exp, 3 each. The bar fill is 6/140 ≈ 0.043, compared to three decimals.
		Assert.Equal(6, PlayerPrefs.GetInt("Exp"));
		Assert.Equal("6/140", label("Header/Status/ExpTxt"));
		Assert.Equal(6f / 140f, find("Header/Status/Exp").GetComponent<UISprite>().fillAmount, 3);
		// Each eaten food leaves one coin, so two coins lie in the scene.
		Assert.Equal(2, Array.FindAll(EngineLoop.AllObjects(), go => go.name == "Money(Clone)").Length);
		assertNoErrors();
	}

	[Fact]
	public void CoinsArePickedUpIntoMoney()
	{
		startGame();
		tap(gcGame.listFoodAppear[0].goObj);
		wait(8f);
		// Execute returns an empty string when the input lands, and a message such as "... does
		// not respond" when it is refused.
		Assert.Equal(string.Empty, Host.Execute("drag Money"));
		Assert.Null(find("Money"));
		// One meal's coin, dragged, adds 2 to Money and plays the coin sound.
		Assert.Equal(2, PlayerPrefs.GetInt("Money"));
		Assert.Equal("2", label("Header/Status/MoneyTxt"));
		Assert.True(playing("Sound", "coin"));
		assertNoErrors();
	}

	[Fact]
	public void LevelUpEvolvesTheCharacterAndPlayGoesOn()
	{
		startGame();
		// This switches the exp mode (its label reads "exp : 300" in the debug test). Worked: 0 +
		// 300 = 300, and 300 - 140 = 160 carries into level 2, which needs 320, so the label reads
		// "160/320".
		tap("ChangeExp");
		tap(gcGame.listFoodAppear[0].goObj);
		wait(12f);
		Assert.NotNull(find("LvUpResult"));
		Assert.Equal("levelup_02", sprite("LvUpResult/GrowMongon"));
		Assert.Equal("levelnumber02", sprite("Header/Status/Lv"));
		Assert.Equal("160/320", label("Header/Status/ExpTxt"));
		Assert.NotNull(find("Bg2"));
		Assert.Null(find("Chara1"));
		Assert.Equal(2, PlayerPrefs.GetInt("NowLv"));

		// Closing the result resumes play: bLvUp clears and the new character's TweenPosition is
		// enabled.
		tap("LvUpResult/Close");
		wait(0.1f);
		Assert.Null(find("LvUpResult"));
		Assert.False(gcGame.bLvUp);
		Assert.True(find("Chara2").GetComponent<TweenPosition>().enabled);
		assertNoErrors();
	}

	[Fact]
	public void CharacterWandersAndSpeaksWhenTapped()
	{
		startGame();
		Vector3 v3Start = find("Chara1").transform.localPosition;
		// 6 s of wandering moves Chara1. Positions are compared as text, so drift below the
		// printed precision does not count.
		wait(6f);
		Assert.NotEqual(v3Start.ToString(), find("Chara1").transform.localPosition.ToString());

		tap("Chara1/ImgChara");
		string strSerif = sprite("Chara1/ImgSerif");
		// The line is one of ten, 01 to 10, and the voice clip has the same name.
		Assert.Matches("^chara01_serif(0[1-9]|10)$", strSerif);
		Assert.True(playing("CharaVoice", strSerif));
		Assert.Equal("chara01_00", sprite("Chara1/ImgChara"));
		// While the character speaks, Panel3 dims to 0.3 and a second tap is refused.
		Assert.Equal(0.3f, find("Panel3").GetComponent<UIPanel>().alpha);
		Assert.Equal("ImgChara does not respond", Host.Execute("tap Chara1/ImgChara"));
		// The line stays up for three seconds after the one-second clip.
		wait(2f);
		Assert.Equal(strSerif, sprite("Chara1/ImgSerif"));
		// At 5 s in total, past the 1 s clip plus 3 s, the line is gone and the panel is back at
		// full alpha.
		wait(3f);
		Assert.Null(find("Chara1/ImgSerif"));
		Assert.Equal(1f, find("Panel3").GetComponent<UIPanel>().alpha);
		assertNoErrors();
	}

	[Fact]
	public void AnItemStartsFeverForItsTime()
	{
		startGame();
		tap("Header/Item");
		// The 1 s wait lets the Item&Shop window open before its label is read.
		wait(1f);
		Assert.Equal("1", label("Item&Shop/Use/HaveNumTxt"));
		tap("Item&Shop/Use");
		wait(0.1f);
		Assert.True(playing("BGM", "fever"));
		Assert.NotNull(find("ItemUseBg"));
		Assert.Null(find("Item&Shop"));
		Assert.Equal(0, PlayerPrefs.GetInt("Item"));
		Assert.False(find("Header/Item").GetComponent<BoxCollider>().enabled);
		// Fever sets the food interval to 10. After 60 s it ends: the normal BGM returns, the item
		// button is re-enabled and the saved remaining time is 0.
		Assert.Equal(10f, gcGame.fFoodInterval);
		wait(60f);
		Assert.True(playing("BGM", "BGM1"));
		Assert.Null(find("ItemUseBg"));
		Assert.True(find("Header/Item").GetComponent<BoxCollider>().enabled);
		Assert.Equal(0f, PlayerPrefs.GetFloat("ItemRestTime"));
		assertNoErrors();
	}

	[Fact]
	public void CoinsBuyItemsUpToWhatTheMoneyPays()
	{
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 2 }, { "Money", 300 } });
		launch();
		tap("Header/Item");
		wait(1f);
		// This save holds no item (buying three leaves Item at 3), so Use is refused.
		Assert.Equal("Use does not respond", Host.Execute("tap Item&Shop/Use"));
		tap("Item&Shop/Shop");
		tap("BtnDetail");
		Assert.Equal("1", label("ShopBuy/BuyNumTxt"));
		Assert.Equal("300", label("ShopBuy/HaveMoneyTxt"));
		// Three NumUp taps from 1 would give 4, but the count stops at 3 because 300 money pays
		// for three. That makes each item cost 100.
		for (int i = 0; i < 3; i++) tap("ShopBuy/NumUp");
		Assert.Equal("3", label("ShopBuy/BuyNumTxt"));
		tap("ShopBuy/Ok");
		wait(0.1f);
		Assert.Equal("3", label("ItemBuyEnd/BuyNumTxt"));
		// 300 - 3 × 100 = 0, which is why Ok is refused below.
		Assert.Equal("0", label("Header/Status/MoneyTxt"));
		Assert.Equal(3, PlayerPrefs.GetInt("Item"));
		tap("ItemBuyEnd/Close");
		wait(0.1f);
		Assert.Null(find("ItemBuyEnd"));
		Assert.False(gcGame.bPopUpFlg);

		// With no money left, Ok is off.
		tap("Header/Item");
		wait(1f);
		tap("Item&Shop/Shop");
		tap("BtnDetail");
		Assert.Equal("Ok does not respond", Host.Execute("tap ShopBuy/Ok"));
		assertNoErrors();
	}

	[Fact]
	public void GalleryUnlocksByLevelAndPlaysAVoice()
	{
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 6 } });
		launch();
		tap("Header/Gallery");
		wait(1f);
		// At level 6 the gallery has three pages. Left is refused on the first page and Right on
		// the last.
		Assert.Equal("1 / 3", label("Gallery/PageNum"));
		Assert.Equal("Left does not respond", Host.Execute("tap Gallery/Left"));
		Assert.Equal("diary04_1", sprite("GalleryP1/Detail4"));
		tap("Gallery/Right");
		Assert.Equal("2 / 3", label("Gallery/PageNum"));
		Assert.Equal("diary06_1", sprite("GalleryP2/Detail6"));
		// Entries up to the level show their _1 sprite. Entry 7 is above level 6, so it shows _0
		// and refuses taps.
		Assert.Equal("diary07_0", sprite("GalleryP2/Detail7"));
		Assert.Equal("Detail7 does not respond", Host.Execute("tap GalleryP2/Detail7"));
		tap("Gallery/Right");
		Assert.Equal("Right does not respond", Host.Execute("tap Gallery/Right"));
		// This goes back to page 2, where entry 5 is tapped.
		tap("Gallery/Left");

		tap("GalleryP2/Detail5");
		Assert.NotNull(find("GalleryDetailChara5/Chara"));
		tap("GalleryDetailBg/Voice");
		Assert.Matches("^chara05_serif(0[1-9]|10)$", sprite("GalleryDetailChara5/Serif"));
		Assert.True(find("CharaVoice").GetComponent<AudioSource>().isPlaying);
		// 1.5 s after the voice, the line sprite is gone.
		wait(1.5f);
		Assert.Null(find("GalleryDetailChara5/Serif"));
		tap("GalleryDetailBg/Close");
		wait(0.1f);
		Assert.Null(find("GalleryDetailBg"));
		tap("Gallery/Close");
		wait(0.1f);
		Assert.Null(find("Gallery(Clone)"));
		Assert.Null(find("GalleryP2"));
		assertNoErrors();
	}

	[Fact]
	public void SettingsSoundStaffReviewShareAndMoreApps()
	{
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 2 } });
		launch();
		tap("Header/Setting");
		wait(1f);
		// Muting sets AudioListener.volume to 0. The restart below shows the setting is saved.
		tap("SoundOnOff");
		Assert.Equal("sound_off", sprite("SoundOnOff"));
		Assert.Equal(0f, AudioListener.volume);

		tap("Staff");
		wait(1f);
		Assert.Null(find("SettingContents"));
		Assert.NotNull(find("StaffContents"));
		tap("BackBtn");
		wait(1f);
		Assert.NotNull(find("SettingContents"));

		tap("Review/Btn");
		// The button is tapped twice, but Item must read 1, so the second tap adds nothing.
		tap("Review/Btn");
		Assert.Equal(1, PlayerPrefs.GetInt("Item"));
		// The store link is logged through OpenURL, so the console holds it.
		Assert.Contains("OpenURL: market://", swConsole.ToString());

		// Share hides the settings window while the screenshot is written under strData. After 1 s
		// the window is back and the banner is shown.
		tap("Share");
		Assert.Null(find("Setting(Clone)"));
		wait(1f);
		Assert.True(File.Exists(Path.Combine(strData, "Screenshot.png")));
		Assert.Contains("Screenshot.png (found)", swConsole.ToString());
		Assert.NotNull(find("Setting(Clone)"));
		Assert.True(AdsManager.instance.bBannerShow);

		tap("MoreApps");
		Assert.Equal(1, AdsManager.instance.iWallCount);

		// After a restart the volume stays 0, and the review button keeps its second sprite.
		run("restart");
		Assert.Equal(0f, AudioListener.volume);
		tap("Header/Setting");
		wait(1f);
		Assert.Equal("sound_off", sprite("SoundOnOff"));
		Assert.Equal("button_review_2", sprite("Review/Btn"));
		assertNoErrors();
	}

	[Fact]
	public void AnEnemyAfterEatingLeadsToTheBattleCountdown()
	{
		startGame();
		// Raised to 1 so that this meal is followed by an enemy.
		gcGame.fEnemyAppear = 1f;
		tap(gcGame.listFoodAppear[0].goObj);
		// Steps one frame at a time, up to 300 frames, until Manager is gone, meaning the scene
		// has been left.
		for (int i = 0; i < 300 && GameObject.Find("Manager") != null; i++) wait(EngineLoop.fStep);
		Assert.Contains("Level: BlackScene", swConsole.ToString());
		wait(0.1f);
		// The countdown reads 3, then 2 after 1 s, then 0 after 2 s more, with the Start object
		// shown.
		Assert.Equal("Fight_3", sprite("CountDown"));
		wait(1f);
		Assert.Equal("Fight_2", sprite("CountDown"));
		wait(2f);
		Assert.Equal("Fight_0", sprite("CountDown"));
		Assert.NotNull(find("CountDown/Start"));
		Assert.Contains("[Battle] the battle begins", swConsole.ToString());
		assertNoErrors();
	}

	[Fact]
	public void TheRewardedVideoPaysAHundredCoins()
	{
		startGame();
		// Set to 1 so that Food4 shows after the meal, offering the rewarded video.
		gcGame.fPercentScreenCMChara = 1f;
		tap(gcGame.listFoodAppear[0].goObj);
		wait(8f);
		tap("Food4");
		wait(0.1f);
		Assert.Null(find("Food4"));
		tap("MovieAdBeforePopUp/Yes");
		wait(0.1f);
		Assert.Null(find("MovieAdBeforePopUp"));
		Assert.NotNull(find("MovieAdAfterPopUp"));
		Assert.Equal(100, PlayerPrefs.GetInt("Money"));
		Assert.Equal("100", label("Header/Status/MoneyTxt"));
		// While a popup is up, food taps are blocked.
		Assert.StartsWith("blocked: a popup covers", Host.Touch("OnClick", gcGame.listFoodAppear[0].goObj));
		tap("MovieAdAfterPopUp/Close");
		wait(2f);
		Assert.Null(find("MovieAdAfterPopUp"));
		Assert.False(gcGame.bPopUpFlg);
		// No food goes without a tap.
		Assert.Equal(9, gcGame.listFoodAppear.Count);
		tap(gcGame.listFoodAppear[0].goObj);
		assertNoErrors();
	}

	/// <summary>
	/// Shared setup for both endings: it seeds a level-11 save holding 70 money, then advances two
	/// Next pages 3 s apart so Yes and No are on screen.
	/// </summary>
	private void seedEnding()
	{
		// The battle after the last level but one saves state 2 on a win; the ending follows.
		seed(new Dictionary<string, object> { { "Opening", 1 }, { "NowLv", 11 }, { "LastBattleState", 2 }, { "Money", 70 } });
		launch();
		wait(3f);
		tap("EndStart/Next");
		wait(3f);
		tap("EndStart/Next");
		wait(3f);
	}

	[Fact]
	public void YesGivesTheNormalEndingAndResetReturnsToTheOpening()
	{
		seedEnding();
		Assert.NotNull(find("EndStart/Yes"));
		tap("EndStart/Yes");
		wait(3f);
		Assert.True(playing("BGM", "BGM3"));
		Assert.NotNull(find("BadEpilogue2"));
		// Six more Next pages reach BadEpilogue4, and the first ending is saved as End1.
		for (int i = 0; i < 6; i++)
		{
			tap("EndStart/Next");
			wait(3f);
		}
		Assert.Equal("EDBadEnd", sprite("BadEpilogue4/ImgText"));
		Assert.Equal("End1", PlayerPrefs.GetString("EndingState"));
		tap("EndStart/Reset");
		wait(1f);
		tap("ResetWindow/Yes");
		wait(3f);
		Assert.NotNull(find("OP1"));
		// The reset keeps the 70 money but returns NowLv to 1 and Opening to 0, so OP1 shows
		// again.
		Assert.Equal(70, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("NowLv"));
		Assert.Equal(0, PlayerPrefs.GetInt("Opening"));
		assertNoErrors();
	}

	[Fact]
	public void NoGivesTheTrueEndingWithTheLastLevelUp()
	{
		seedEnding();
		tap("EndStart/No");
		wait(3f);
		Assert.True(playing("BGM", "BGM2"));
		// Each Next shows the next true-ending page, 2 to 4.
		for (int i = 2; i <= 4; i++)
		{
			tap("EndStart/Next");
			wait(3f);
			Assert.NotNull(find("TrueEpilogue" + i));
		}
		tap("EndStart/Next");
		// 10 s covers the title and the final level-up to levelup_12.
		wait(10f);
		Assert.NotNull(find("TrueEndTitle"));
		Assert.Equal("levelup_12", sprite("LvUpResult/GrowMongon"));
		tap("LvUpResult/Close");
		wait(0.5f);
		Assert.Equal("End2", PlayerPrefs.GetString("EndingState"));
		Assert.NotNull(find("Chara12"));
		// After the ending, a Reset clone sits in Panel3. No closes its window without resetting.
		tap("Panel3/Reset(Clone)");
		wait(1f);
		Assert.NotNull(find("ResetWindow"));
		tap("ResetWindow/No");
		wait(1f);
		Assert.Null(find("ResetWindow"));
		assertNoErrors();
	}

	[Fact]
	public void DebugButtonsSwitchExpAndEnemyModeAndClearData()
	{
		startGame();
		// ChangeExp toggles between "exp : 300" and "exp : 3". ChangeEnemyMode toggles
		// fEnemyAppear between 0.5 and 0.
		tap("ChangeExp");
		Assert.Equal("exp : 300", label("ChangeExp/Label"));
		tap("ChangeExp");
		Assert.Equal("exp : 3", label("ChangeExp/Label"));
		tap("ChangeEnemyMode");
		Assert.Equal("0Mode", label("ChangeEnemyMode/Label"));
		Assert.Equal(0.5f, gcGame.fEnemyAppear);
		tap("ChangeEnemyMode");
		Assert.Equal("EnemyMode", label("ChangeEnemyMode/Label"));
		Assert.Equal(0f, gcGame.fEnemyAppear);
		// DateReset clears the prefs in memory and in the PlayerPrefs.txt file under strData.
		tap("DateReset");
		Assert.Equal(0, PlayerPrefs.GetInt("Opening"));
		Assert.Equal(0, PlayerPrefs.GetInt("Item"));
		Assert.DoesNotContain("Opening", File.ReadAllText(Path.Combine(strData, "PlayerPrefs.txt")));
		assertNoErrors();
	}

	[Fact]
	public void AdsAreAskedForAtTheRightMoments()
	{
		launch();
		// Before the game starts, no banner is asked for.
		Assert.False(AdsManager.instance.bBannerShow);
		startGame();
		Assert.True(AdsManager.instance.bBannerShow);
		Assert.True(AdsManager.instance.bIconShow);
		tap("Header/Gallery");
		wait(1f);
		// Opening the gallery asks for one interstitial and hides the icons.
		Assert.Equal(1, AdsManager.instance.iIntersCount);
		Assert.False(AdsManager.instance.bIconShow);

		// A 4:3 screen is too short for icons.
		run("screen 768 1024");
		// Icons are decided again on restart, now with the 768 by 1024 screen.
		run("restart");
		Assert.False(AdsManager.instance.bIconShow);
		assertNoErrors();
	}

	[Fact]
	public void TapEffectsRiseAboveTheUiAndGoAway()
	{
		startGame();
		tap(gcGame.listFoodAppear[0].goObj);
		wait(0.1f);
		GameObject goEffect = find("TapParticle");
		// Queue 4000 is Unity's overlay queue, so the effect draws above the UI.
		Assert.Equal(4000, goEffect.GetComponent<Renderer>().material.renderQueue);
		Assert.NotNull(goEffect.GetComponent<CFX_AutoDestructShuriken>());
		// The auto-destruct removes the effect within 6 s.
		wait(6f);
		Assert.True(goEffect == null);

		// A hovered coin is picked up too, and DestroyObj removes an object.
		run("hover Money");
		// Hovering the one coin from this meal adds its 2 to Money.
		Assert.Equal(2, PlayerPrefs.GetInt("Money"));
		GameObject go = new GameObject("Effect");
		go.AddComponent<DestroyObj>();
		go.SendMessage("destroyThisObj");
		// Unity's Destroy takes effect after the frame, so one step is waited before the null
		// check.
		wait(EngineLoop.fStep);
		Assert.True(go == null);
		assertNoErrors();
	}
}
