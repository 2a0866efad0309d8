/*
 * Tests the select and detail screens through Game's typed lines, for a created character and for
 * character 10. Detail creates a character and opens its detail, and Rise, Evolve and Item5 chain
 * LP, stroke, gift and evolution lines. The tests read back unlocked stories, stages and refusal
 * texts. Most checks read GameManager state and active dialogs, and Restart checks what was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Select and detail screens: icons, strokes, gifts, evolution, EP, story unlocks.
public class DetailTests
{
	const string M = "GameManager/MainCamera/", UI = M + "Detail/DetailUI/", Dlg = M + "Dialog/Window/Content/",
		G = "GameManager.", Gift = "DialogManager.ShowSelectItem", Use = G + "useSelectConsumeItem", Show = G + "ShowDetail ", Pick = "dSelectItem.selectItem ", Close = "DialogManager.OnCloseDialog";

	// character c created, its first talk closed, its detail shown
	static Game Detail(int c)
	{
		Game g = Game.AfterTutorial();
		g.Do(G + "CreateCharacter " + c, "wait 3", "CreateEffect.EndOK", "LoadingManager.OnEnd", "wait 3",
			G + "OnHideStoryCharacter", "wait 3", Show + c, "wait 3");
		return g;
	}
	static string Text(Game g, string p) { return g.Get<UILabel>(p).text; }
	/// <summary>
	/// bool.ToString gives True or False, so a press reads "DetailManager.OnPress True
	/// @…Detail/Stroke" and a release uses False.
	/// </summary>
	static string Stroke(bool on) { return "DetailManager.OnPress " + on + " @" + M + "Detail/Stroke"; }
	// character 3's LP raised by s seconds' worth, then a short stroke: the story that unlocked (its talk played with
	// NEW on its icon, then closed, the detail again), else -1
	static int Rise(Game g, float s)
	{
		// k is one past the last unlocked story; the talk title numbers stories from 1, so k = 1
		// expects 2 in the title.
		int k = g.GM.anLockStoryArray[3] + 1;
		// A short stroke follows the rise, and the six-second wait lets any unlocked talk open
		// before the array is read.
		g.Do(G + "addSelectCharacterLP " + s, Stroke(true), "wait 0.1", Stroke(false), "wait 6");
		if (g.GM.anLockStoryArray[3] < k) return -1;
		Assert.Equal("カレシ3　第" + (k + 1) + "話", Text(g, M + "Story/Talk/Text"));
		Assert.True(g.Active(M + "Story/Row0/Icon" + k + "/New"));
		g.Do(G + "OnHideStoryCharacter", "wait 3", Show + 3, "wait 3");
		return k;
	}
	static float Fill(Game g, string p) { return g.Get<UISprite>(p).fillAmount; }
	static string Item5(Game g) { g.Do(Gift, Pick + 5); return Text(g, Dlg + "dSelectItem/Failed/Text"); }
	// item 5 at LP 1, the talk closed, the detail again
	static void Evolve(Game g)
	{
		g.Do(G + "addSelectCharacterLP 99", Gift, Pick + 5, Use, "wait 5", "CreateEffect.EndOK",
			"LoadingManager.OnEnd", G + "OnHideStoryCharacter", "wait 3", Show + 3, "wait 3");
	}

	[Fact]
	public void SelectIconsStayAfterRestartAndDetailShows()
	{
		Game g = Detail(3).Restart();
		g.Do(G + "GameStart", G + "ShowSelect");
		Assert.Equal("thumbnail_c3_1", g.Get<UISprite>(M + "Select/Chara3").spriteName);
		g.Do(Show + 3, "wait 3");
		Assert.Equal("カレシ3", Text(g, UI + "Name"));
		Assert.Equal(0f, Fill(g, UI + "LP"));
		Assert.False(g.Active(UI + "EP"));
	}

	[Fact]
	public void StrokingSpendsTheGaugeRaisesLPTillEmptyReleaseSaves()
	{
		Game g = Detail(3);
		g.Do(Stroke(true), "wait 4");
		// After 4 s held, the gauge reads 0.6 and LP 4/30, a thirtieth of the stage per second.
		// After 8 s more and a later one-second press, the expected total is 12/30, and the
		// restart shows the release saved it.
		Assert.Equal(0.6f, Fill(g, M + "Common/StrokeGauge"), 3);
		Assert.Equal(4f / 30, Fill(g, UI + "LP"), 4);
		Assert.Equal("lpup", g.Get<AudioSource>("GameManager/Audio/SE").oneShots.Last().name);
		g.Do("wait 8", Stroke(false), Stroke(true), "wait 1", Stroke(false));
		Assert.Equal(0f, Fill(g, M + "Common/StrokeGauge"));
		Assert.Equal(12f / 30, g.GM.getSelectCharaLPPercent(), 4);
		Assert.Equal(12f / 30, g.Restart().GM.GetCharacterLPPercent(3, 0), 4);
	}

	[Fact]
	public void LPUnlocksTheStagesStoriesOnePerRise()
	{
		Game g = Detail(3);
		// At stage 1, 28 s unlocks nothing and 2 s more, 30 in all, unlocks story 1. Later stages
		// unlock one story per rise: after the second evolution a rise of 0 still unlocks story 7,
		// but the next rise of 0 unlocks none. After story 9 only dLPMax shows, even after
		// switching character.
		Assert.Equal(new[] { -1, 1 }, new[] { Rise(g, 28), Rise(g, 2) });
		Evolve(g);
		Assert.Equal(new[] { -1, 3, -1, 4 }, new[] { Rise(g, 29), Rise(g, 1), Rise(g, 10), Rise(g, 30) });
		Evolve(g);
		Assert.Equal(new[] { 6, 7, -1, 8, 9 }, new[] { Rise(g, 50), Rise(g, 0), Rise(g, 0), Rise(g, 20), Rise(g, 20) });
		Assert.Equal(-1, Rise(g, 0));
		Assert.True(g.Active(Dlg + "dLPMax"));
		g.Do(Close, G + "OnChangeDetailCharacter", "wait 3");
		Assert.Equal(-1, Rise(g, 0));
	}

	[Fact]
	public void StageSwitchMotionAndZoom()
	{
		Game g = Detail(3);
		Evolve(g);
		Animator a = g.Get<Animator>("GameManager/Characters/Stage2/Chara3");
		// Motion/1 at stage 2 sets the Face2 and Body0 triggers; zooming scales the model by 1.1
		// and hides Common until scaled down.
		g.Do(G + "OnMotion @" + UI + "Motion/1");
		Assert.Equal(new[] { "Face2", "Body0" }, a.triggers);
		g.Do(G + "OnCharaScaleUP");
		Assert.Equal(1.1f, a.transform.localScale.x, 4);
		Assert.False(g.Active(M + "Common"));
		g.Do(G + "OnCharaScaleDown");
		Assert.Equal(1f, a.transform.localScale.y, 4);

		g.Do(G + "OnChangeDetailCharacter", "wait 3", G + "OnMotion @" + UI + "Motion/2");
		Assert.Equal(0, g.GM.tempStage);
		Assert.True(g.Active("GameManager/Characters/Stage1/Chara3"));
		Assert.False(a.gameObject.activeSelf);
		Assert.Equal(2, a.triggers.Count); // no motion at stage 1
	}

	[Fact]
	public void GiftRaisesLPAndSavesItUpToMax()
	{
		Game g = Detail(3);
		// Item 4 adds half the stage's LP and uses up the only one held, which disables its button
		// in the dialog.
		g.Do(Gift, Pick + 4, Use, "wait 2");
		Assert.Equal(0, g.GM.consumeItems[4]);
		Assert.Equal(0.5f, Fill(g, UI + "LP"), 4);
		Assert.Equal("ありがとう（1）", Text(g, UI + "Reaction"));
		g.Do(Gift);
		Assert.False(g.Get<UIButton>(Dlg + "dSelectItem/Select/Item4").isEnabled);
		Assert.Equal("所持数 0コ", Text(g, Dlg + "dSelectItem/Select/Item4/Count"));
		g.Do(G + "useStroke 10", Pick + 3, Use, "wait 2"); // 0.5 + 1/3 + 0.5
		Assert.Equal(1f, g.GM.getSelectCharaLPPercent());
		Assert.False(g.Active(Dlg + "dLPMax")); // 第2話 instead
		Assert.Equal(1, g.GM.anLockStoryArray[3]);
		Assert.Equal(1f, g.Restart().GM.GetCharacterLPPercent(3, 0));
	}

	[Fact]
	public void LikeRatesPickReactionAndParticles()
	{
		// Each expected rise is a base amount over 30 times the like rate: 3 × 1.5, 5 × 1 and 8 ×
		// 0.5 thirtieths for items 0, 1 and 2, each with its own reaction text.
		Game g = Detail(3); // likes item 0, not 2
		float[] rise = { 3 * 1.5f / 30, 5 * 1f / 30, 8 * 0.5f / 30 };
		string[] said = { "大好き！（1）", "ありがとう（1）", "うーん…（1）" };
		for (int i = 0; i < 3; i++) {
			float lp = g.GM.getSelectCharaLPPercent();
			g.Do(Gift, Pick + i, Use, "wait 2");
			Assert.Equal(lp + rise[i], g.GM.getSelectCharaLPPercent(), 4);
			Assert.Equal(said[i], Text(g, UI + "Reaction"));
		}
		Assert.Equal(20, g.GM.GoodItemPartcle.emitted);
		Assert.Equal(10, g.GM.BadItemPartcle.emitted);
	}

	[Fact]
	public void EvolutionRaisesStageIconsAndStoryThenTalks()
	{
		Game g = Detail(3);
		// At full LP, item 5 takes character 3 to stage 2 and unlocks story 1. It also changes the
		// select and home icons before the talk opens.
		g.Do(G + "addSelectCharacterLP 99", Gift, Pick + 5, Use, "wait 5");
		Assert.Equal(2, g.GM.charaStageArray[3]);
		Assert.Equal(1, g.GM.anLockStoryArray[3]);
		Assert.Equal("thumbnail_c3_2", g.Get<UISprite>(M + "Select/Chara3").spriteName);
		Assert.Equal("thumbnail_c3_2", g.Get<UISprite>(M + "Home/Content/Chara0").spriteName);
		Assert.Contains("Evo", g.Get<Animator>(M + "Loading/Effect").triggers);
		g.Do("CreateEffect.EndOK", "LoadingManager.OnEnd");
		Assert.Equal("カレシ3　第2話", Text(g, M + "Story/Talk/Text"));
	}

	[Fact]
	public void Item5RefusalsAndEveEvolution()
	{
		Game g = Detail(3);
		// Item 5 is refused below full LP, again after the first evolution, and at stage 3 after a
		// second item 5 is bought in the shop; each refusal has its own text prefix.
		Assert.StartsWith("好感度が100%", Item5(g));
		g.Do("dSelectItem.OnBack", Close);
		Evolve(g);
		g.Do(G + "OnChangeDetailCharacter", "wait 3");
		Assert.StartsWith("すでに進化", Item5(g));
		g.Do("dSelectItem.OnBack", Close, G + "OnChangeDetailCharacter", "wait 3", G + "ShowShop",
			"ShopManager.selectItem 5", G + "OnBuySelectItem", Close, Show + 3, "wait 3");
		Evolve(g);
		Assert.StartsWith("すでに最終進化", Item5(g));
		Assert.Equal(3, g.GM.charaStageArray[3]);

		g = Game.AfterTutorial().Restart(); // Eve starts at LP 1, kept over a restart
		// Character 10 needs no LP raise. Item 5 takes it straight to stage 2, where the EP gauge
		// shows, and is then refused as at a final stage.
		g.Do(G + "GameStart", Show + 10, "wait 3", Gift, Pick + 5, Use, "wait 5", "CreateEffect.EndOK", "LoadingManager.OnEnd");
		Assert.Equal(2, g.GM.charaStageArray[10]);
		Assert.True(g.Active(UI + "EP"));
		Assert.StartsWith("すでに最終進化", Item5(g));
	}

	[Fact]
	public void FailedCreationRaisesEveEP()
	{
		Game g = Game.AfterTutorial();
		string w = "Word.OnTap @" + M + "Create/Word";
		g.Do(G + "ShowCreate", Close, w + 23, w + 26, w + 29, "CreateManager.OnCreate", "wait 3",
			"DialogManager.ShowCreateFailed", "DialogManager.ShowCreateHint", "wait 2");
		Assert.Equal(0.05f, g.GM.getEP(), 4);
		Assert.Equal(0.05f, Fill(g, UI + "EP"), 4);
	}

	[Fact]
	public void EPRanksUpToThreeThenStops()
	{
		Game g = Game.AfterTutorial();
		g.Do(Show + 10, "wait 3");
		// Twenty StartELPUPdate calls raise one rank, each time showing dEveRank. EP resets to 0
		// after ranks 1 and 2 but stays 1 at rank 3. getHart pays 2 + rank: 3, 4, then 5 BP. A
		// fourth twenty shows no dialog.
		string[] twenty = Enumerable.Repeat("DetailManager.StartELPUPdate", 20).Append("wait 2").ToArray();
		for (int rank = 1; rank <= 3; rank++) {
			g.Do(twenty);
			Assert.Equal(rank, g.GM.getEveRank());
			Assert.True(g.Active(Dlg + "dEveRank"));
			Assert.Equal(rank < 3 ? 0f : 1f, g.GM.getEP());
			int bp = g.GM.currency_free;
			g.Do(G + "getHart", Close);
			Assert.Equal(2 + rank, g.GM.currency_free - bp);
		}
		g.Do(twenty);
		Assert.Equal(3, g.GM.getEveRank());
		Assert.False(g.Active(Dlg + "dEveRank"));
	}

	[Fact]
	public void EvesLastLPOpensEveMaxAndAnEnding()
	{
		Game g = Game.AfterTutorial();
		// After evolving, 58 s of LP plus item 4 reach character 10's last LP: dEveMax and an
		// ending object open, a later stroke gets dLPMax, and the ending flag is read from saved
		// prefs after Restart.
		g.Do(Show + 10, "wait 3", Gift, Pick + 5, Use, "wait 5", "CreateEffect.EndOK", "LoadingManager.OnEnd", "wait 2",
			G + "addSelectCharacterLP 58", Gift, Pick + 4, Use, "wait 2");
		Assert.True(g.Active(Dlg + "dEveMax"));
		Assert.True(PlayerLoop.Find(M + "Story/Ending1").activeSelf);
		g.Do(Close, Stroke(true), "wait 1", Stroke(false));
		Assert.True(g.Active(Dlg + "dLPMax"));
		g.Restart();
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefsEnding0"));
	}
}
