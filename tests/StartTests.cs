/*
 * Checks launching and moving around the game through the Game host. Covered: the first-launch OP
 * and tutorial rewards, a later launch loading its save, the menu screens, pause and resume with
 * the time stamp, stroke points earned while away, the creation and evolution effects, and how the
 * host reports bad lines. The helpers read the active screen list, the count of shown BP icons and
 * the raw save file, whose lines are key, type and value separated by tabs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Start: launches, screens, away and back, the creation effect, the host.
public class StartTests
{
	const string C = "GameManager/MainCamera/", M = C + "Menu/", D = C + "Dialog/Window/Content/", L = C + "Loading/", W = "Word.OnTap @" + C + "Create/Word";
	static readonly string[] Screens = { "Home", "Story", "Create", "Select", "Detail", "Shop", "Setting" };

	static string On(Game g) { return string.Join(",", Screens.Where(s => g.Active(C + s))); }
	/// <summary>
	/// Waits 3 seconds for the change, then requires exactly that one screen to be active.
	/// </summary>
	static void Go(Game g, string line, string screen) { g.Do(line, "wait 3"); Assert.Equal(screen, On(g)); }
	/// <summary>
	/// Counts how many of BP0..BP4 under heart h are shown.
	/// </summary>
	static int BPs(Game g, int h) { return Enumerable.Range(0, 5).Count(j => PlayerLoop.Find(C + "Home/Content/Hart" + h + "/BP" + j).activeSelf); }
	static string Save(Game g) { return File.ReadAllText(Path.Combine(g.SaveDir, "PlayerPrefs.txt")); }

	[Fact]
	public void FirstLaunchShowsTheOPTutorialEndGivesItemsAndBP()
	{
		// A new Game on an empty save is a first launch.
		Game g = new Game();
		Assert.True(g.Active(C + "Tutorial/OP"));
		g.Do("GameManager.EndOP");
		Assert.False(g.Active(C + "Tutorial/OP"));
		Assert.Equal("Home", On(g));
		// The first heart starts with all 5 BP icons shown.
		Assert.Equal(5, BPs(g, 0));
		g.Do("GameManager.TutorialEnd");
		Assert.True(g.Active(D + "dTutoEnd"));
		Assert.Equal("500", g.Get<UILabel>(C + "Common/BP").text);
		// The tutorial's end gives 500 BP and one of each consumable, and writes both to the save
		// at once.
		Assert.All(g.GM.consumeItems, n => Assert.Equal(1, n));
		Assert.Contains("PlayerPrefsTutorial\tint\t1", Save(g));
		Assert.Contains("PlayerPrefsCurrency_free\tint\t500", Save(g));
	}

	[Fact]
	public void ALaterLaunchShowsTheNameFormAndBringsBackTheSave()
	{
		Game g = Game.AfterTutorial();
		// Creating with words 13, 23 and 24 costs 100 BP, so the restart shows 400.
		g.Do("GameManager.ShowCreate", W + 13, W + 23, W + 24, "CreateManager.OnCreate");
		g = g.Restart();
		// A later launch opens the StartUP dialog instead of the OP.
		Assert.True(g.Active(C + "Dialog/StartUP"));
		Assert.False(g.Active(C + "Tutorial/OP"));
		Assert.Equal("ぼっちゆーユーザー名：チハル", g.Get<UILabel>(C + "Setting/UserName").text);
		Assert.Equal("400", g.Get<UILabel>(C + "Common/BP").text);
		Assert.All(g.GM.consumeItems, n => Assert.Equal(1, n));
		Go(g, "GameManager.GameStart", "Home");
		Assert.Equal("thumbnail_c0_1", g.Get<UISprite>(C + "Home/Content/Chara0").spriteName);
		// dKanojo does not appear on this launch but does on the next one.
		Assert.False(g.Active(D + "dKanojo"));
		g = g.Restart();
		g.Do("GameManager.GameStart");
		Assert.True(g.Active(D + "dKanojo"));
	}

	[Fact]
	public void MenuButtonsShowTheirScreenAndHideTheLast()
	{
		Game g = new Game();
		g.Do("GameManager.EndOP", "GameManager.ShowCreate", "GameManager.ShowShop");
		// Before the tutorial ends, the intro dialog is not shown.
		Assert.False(g.Active(D + "dInit"));
		g.Do("GameManager.TutorialEnd", "DialogManager.OnCloseDialog");
		Go(g, "GameManager.ShowStory @" + M + "StoryButton", "Story");
		// The button of the current screen is disabled until another screen is shown.
		Assert.False(g.Get<UIButton>(M + "StoryButton").isEnabled);
		Go(g, "GameManager.ShowSelect @" + M + "SelectButton", "Select");
		Assert.True(g.Get<UIButton>(M + "StoryButton").isEnabled);
		Assert.False(g.Get<UIButton>(M + "SelectButton").isEnabled);
		Go(g, "GameManager.ShowCreate", "Create");
		// Create and Shop show their intro dialog on the first visit only; the second Create visit
		// shows none.
		Assert.Equal("ことばを3つ選んでカレシを創造しよう", g.Get<UILabel>(D + "dInit/Text").text);
		g.Do("DialogManager.OnCloseDialog");
		Go(g, "GameManager.ShowDetail 10", "Detail");
		// HideDetail returns to Select and HideSetting to the screen before it, here Shop.
		Go(g, "GameManager.HideDetail", "Select");
		Go(g, "GameManager.ShowShop @" + M + "ShopButton", "Shop");
		Assert.Equal("BPでアイテムを買えるよ", g.Get<UILabel>(D + "dInit/Text").text);
		g.Do("DialogManager.OnCloseDialog");
		Go(g, "GameManager.ShowSetting", "Setting");
		Go(g, "GameManager.HideSetting", "Shop");
		Go(g, "GameManager.ShowCreate", "Create");
		Assert.False(g.Active(D + "dInit"));
		Go(g, "GameManager.ShowHome", "Home");
	}

	[Fact]
	public void PauseSavesTheStampAndNotifiesResumeCancels()
	{
		Game g = Game.AfterTutorial();
		// Pausing saves the time stamp and schedules a notification 1800 seconds ahead; resuming
		// cancels every notification.
		Assert.Contains("[notify] in 1800s: 理想のカレシ", g.Do("pause"));
		Assert.Contains("PrefsTimeStamp", Save(g));
		Assert.Contains("[notify] cancel all", g.Do("resume"));
		Assert.Empty(SA_Singleton<UM_NotificationController>.Instance.notifications);
	}

	// away s seconds with 2 stroke points: a launch reads the stamp as resume does
	static Game Away(Game g, int s)
	{
		g.Do("quit");
		PlayerLoop.Quit();
		string f = Path.Combine(g.SaveDir, "PlayerPrefs.txt");
		// Old stamp and stroke lines are dropped before the new ones are appended, so each key
		// appears once. The stamp uses the invariant culture so the format does not depend on the
		// machine's culture.
		File.WriteAllLines(f, File.ReadAllLines(f).Where(l => !l.StartsWith("PrefsTimeStamp") && !l.StartsWith("PlayerPrefsStrokePoint"))
			.Append("PlayerPrefsStrokePoint\tfloat\t2").Append("PrefsTimeStamp\tstring\t" + DateTime.Now.AddSeconds(-s).ToString(CultureInfo.InvariantCulture)));
		return new Game(g.SaveDir);
	}

	[Fact]
	public void AMinuteAwayFillsTheStrokeElseOnePointPerSixSeconds()
	{
		// 30 seconds at one point per 6 seconds adds 5 to the 2 written, giving 7.
		Game g = Away(Game.AfterTutorial(), 30);
		Assert.Equal(7f, g.GM.strokePoint);
		Assert.Equal(4, BPs(g, 2));
		// 60 seconds fills the stroke to 10 with the gauge full.
		g = Away(g, 60);
		Assert.Equal(10f, g.GM.strokePoint);
		Assert.Equal(1f, g.Get<UISprite>(C + "Common/StrokeGauge").fillAmount);
		Assert.Equal(5, BPs(g, 2));
	}

	[Fact]
	public void CreationEffectEventsThenTheEndButtonStartsTheTalk()
	{
		Game g = Game.AfterTutorial();
		g.Do("GameManager.ShowCreate", W + 13, W + 23, W + 24, "CreateManager.OnCreate", "wait 2");
		Assert.True(g.Active(L + "White") && g.Active(L + "Effect"));
		Assert.Equal("Create", g.Get<Animator>(L + "Effect").triggers.Last());
		// The animation events are called by hand in their order. Two sounds play, the three
		// particle systems emit 50, 10 and 30, and the end button appears.
		g.Do("CreateEffect.HideWhite", "CreateEffect.ShowCreateEffect", "CreateEffect.ShowEvoEffect1", "CreateEffect.ShowEvoEffect2", "CreateEffect.EndOK");
		Assert.False(g.Active(L + "White"));
		Assert.Equal(new[] { "levelup", "good" }, g.Get<AudioSource>("GameManager/Audio/SE").oneShots.Select(c => c.name).TakeLast(2));
		Assert.Equal(50, g.GM.CreatePartcle.emitted);
		Assert.Equal(10, g.GM.LPUPPartcle2.emitted);
		Assert.Equal(30, g.GM.FeatherPartcle.emitted);
		Assert.True(g.Active(L + "EndButton"));
		// Ending the effect hides its layers and opens character 0's first story.
		g.Do("LoadingManager.OnEnd");
		Assert.False(g.Active(L + "EndButton") || g.Active(L + "Effect") || g.Active(L + "Layer"));
		Assert.True(g.Active(C + "Story/Talk"));
		Assert.Equal("カレシ0　第1話", g.Get<UILabel>(C + "Story/Talk/Text").text);
	}

	[Fact]
	public void TheEndButtonAfterEvesEvolutionGoesBackToTheDetail()
	{
		Game g = Game.AfterTutorial();
		// Using item 5 on Eve's detail plays the evolution effect and hides the detail UI and the
		// common bar.
		g.Do("GameManager.ShowDetail 10", "wait 3", "DialogManager.ShowSelectItem", "dSelectItem.selectItem 5", "GameManager.useSelectConsumeItem", "wait 5");
		Assert.Equal("Evo", g.Get<Animator>(L + "Effect").triggers.Last());
		Assert.False(g.Active(C + "Detail/DetailUI") || g.Active(C + "Common"));
		// After an evolution, the end button goes back to the detail instead of starting a story.
		g.Do("CreateEffect.EndOK", "LoadingManager.OnEnd");
		Assert.True(g.Active(C + "Detail/DetailUI") && g.Active(C + "Common"));
		Assert.False(g.Active(C + "Story/Talk"));
	}

	[Fact]
	public void AWrongLinePrintsOneErrorLineAndTheHostGoesOn()
	{
		Game g = new Game();
		// Unknown type, unknown method, missing argument, non-numeric argument and wait without
		// seconds each give one error line, and the host keeps running.
		string[] o = g.Do("Foo.Bar", "GameManager.Nope", "GameManager.ShowDetail", "GameManager.ShowDetail x", "wait")
			.Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(5, o.Length);
		Assert.All(o, l => Assert.StartsWith("error: ", l));
		g.Do("GameManager.EndOP");
		Assert.Equal("Home", On(g));
	}

	[Fact]
	public void NoTapOnAHiddenOrDisabledButtonNoTypedPurchaseAndAnOnClickReachesAnyObject()
	{
		Game g = Game.AfterTutorial();
		string bp = "HartManager.OnTap @" + C + "Home/Content/Hart0/BP0";
		// Errors come from the second tap on the already collected BP, a press on HowTo's Left
		// (disabled on page 0) and a typed purchase. The first tap alone adds 2 BP, giving 502.
		string[] o = g.Do(bp, bp, "DialogManager.ShowHowTo", "dHowTo.OnLeft @" + D + "dHowTo/Left",
			"GameManager.OnBuyNonConsume3").Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(3, o.Length);
		Assert.All(o, l => Assert.StartsWith("error: ", l));
		Assert.Equal(502, g.GM.currency_free);
		Assert.Equal("howtoplay_0", g.Get<UISprite>(D + "dHowTo/Page").spriteName);
		Assert.False(g.GM.bottiPlus);
		// An @ path can target an object of another type: the Movie button reaches
		// DialogManager.ShowUnityAds once enabled.
		g.Do("DialogManager.OnCloseDialog", "GameManager.ShowShop", "DialogManager.OnCloseDialog", "wait 6", "DialogManager.ShowUnityAds @" + C + "Shop/Items/Movie");
		Assert.True(g.Active(D + "dUnityAds"));
	}
}
