/*
 * Drives the create screen through Game's typed command lines and checks what is shown and saved.
 * Each test starts from Game.AfterTutorial or a fresh launch, taps three Create/Word buttons and
 * calls CreateManager.OnCreate. It then reads free BP, charaStageArray, sprites and the active
 * dialogs. Restart relaunches on the same save folder, so checks after it read only saved state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The create screen: three words create a character, or fail into Eve's experience.
public class CreateTests
{
	const string C = "GameManager/MainCamera/", W = "Word.OnTap @" + C + "Create/Word", D = C + "Dialog/Window/Content/";

	// The three taps of character c's words (Scene: Word{13+c}, Word{23+2c}, Word{24+2c})
	public static string[] Words(int c) { return new[] { W + (13 + c), W + (23 + 2 * c), W + (24 + 2 * c) }; }

	// From the create screen through the creation effect to the first talk
	public static string Create(Game g, int c)
	{
		g.Do("GameManager.ShowCreate");
		// The dInit dialog is closed only when it is active, so the helper works whether or not it
		// opens here.
		if (g.Active(D + "dInit")) g.Do("DialogManager.OnCloseDialog");
		g.Do(Words(c));
		// The three-second wait lets the creation run before the effect and loading are ended;
		// only this last call's printed output is returned.
		return g.Do("CreateManager.OnCreate", "wait 3", "CreateEffect.HideWhite", "CreateEffect.EndOK", "LoadingManager.OnEnd");
	}

	static string Label(Game g, string path) { return g.Get<UILabel>(C + path).text; }
	static string Sprite(Game g, string path) { return g.Get<UISprite>(C + path).spriteName; }

	/// <summary>
	/// Words(2) taps Word15, Word27 and Word28. Reversed, the confirm label lists them in tap
	/// order, 28 + 27 + 15, and creation still succeeds, taking 500 BP to 400.
	/// </summary>
	[Fact]
	public void ThreeWordsInAnyOrderCreateTheCharacterAndComeBackAfterRestart()
	{
		Game g = Game.AfterTutorial();
		g.Do("GameManager.ShowCreate", "DialogManager.OnCloseDialog");
		g.Do(Words(2).Reverse().ToArray());
		Assert.Equal("ことば28 ＋ ことば27 ＋ ことば15", Label(g, "Dialog/Window/Content/dCreateConfirm/Words"));

		g.Do("CreateManager.OnCreate", "wait 3");
		Assert.Equal(400, g.GM.currency_free);
		Assert.Equal(1, g.GM.charaStageArray[2]);
		Assert.Equal("thumbnail_c2_1", Sprite(g, "Home/Content/Chara0"));
		Assert.True(g.Get<UIButton>(C + "Select/Chara2").isEnabled);
		Assert.Equal("thumbnail_c2_1", Sprite(g, "Story/Row0/Icon0"));
		Assert.True(g.Active(C + "Story/Row0/Icon0/New"));
		Assert.True(g.Active(C + "Loading/Effect"));
		Assert.Equal("Create", g.Get<Animator>(C + "Loading/Effect").triggers.Last());

		g.Do("CreateEffect.HideWhite", "CreateEffect.EndOK", "LoadingManager.OnEnd");
		Assert.Equal("カレシ2　第1話", Label(g, "Story/Talk/Text"));

		g = g.Restart();
		g.Do("GameManager.GameStart");
		Assert.True(g.Active(C + "Home/Content/Chara0"));
		g.Do("GameManager.ShowCreate");
		// Word15, the first word of the now created character 2, is hidden, while Word13 of
		// uncreated character 0 still shows.
		Assert.False(g.Active(C + "Create/Word15"));
		Assert.True(g.Active(C + "Create/Word13"));
		g.Do("GameManager.ShowSelect");
		Assert.Equal("thumbnail_c2_1", Sprite(g, "Select/Chara2"));
		g.Do("GameManager.ShowStory");
		Assert.Equal("thumbnail_c2_1", Sprite(g, "Story/Row0/Icon0"));
		Assert.True(g.Active(C + "Story/Row0/Icon0/New"));
	}

	/// <summary>
	/// Each round pairs a different first word with Word23 and Word27, which the test expects to
	/// match no character. Each failure costs 100 BP, so the checks read 400, 300 and 200 for i =
	/// 0, 1, 2.
	/// </summary>
	[Fact]
	public void WrongWordsFailIntoEveWithAHintEveryThirdTime()
	{
		Game g = Game.AfterTutorial();
		AudioSource se = g.Get<AudioSource>("GameManager/Audio/SE");
		ParticleSystem bad = g.Get<ParticleSystem>(D + "dCreateFailedEffect/Bad");
		string[] firsts = { "14", "16", "40" };
		for (int i = 0; i < 3; i++) {
			g.Do("GameManager.ShowCreate", "DialogManager.OnCloseDialog", W + firsts[i], W + "23", W + "27", "CreateManager.OnCreate");
			Assert.Equal(400 - 100 * i, g.GM.currency_free);
			Assert.Equal(GameManager.MyScreen.detail, g.GM.myScreen);
			Assert.True(g.Active(D + "dCreateFailedEffect"));
			Assert.Equal("bad", se.oneShots.Last().name);
			// The Bad particles emit 10 per failure, only after the wait and ShowCreateFailed: 0,
			// 10, 20 before and 10, 20, 30 after.
			Assert.Equal(10 * i, bad.emitted);
			g.Do("wait 2", "DialogManager.ShowCreateFailed");
			Assert.Equal(10 * (i + 1), bad.emitted);
			Assert.Contains("創造に失敗しました", Label(g, "Dialog/Window/Content/dCreateFailed/Text"));
			g.Do("DialogManager.ShowCreateHint", "wait 2");
			Assert.Equal(i == 2, g.Active(D + "dCreateHint"));
			// EP reads 0.05 after the first failure and 0.10 after the second; the third, the one
			// showing the hint, leaves it at 0.10.
			Assert.Equal(0.05f * (i == 2 ? 2 : i + 1), g.GM.getEP(), 3);
		}
		Assert.Equal("ヒント40", Label(g, "Dialog/Window/Content/dCreateHint/Text"));
		Assert.Equal("アダム", Label(g, "Detail/DetailUI/Name"));
		Assert.True(g.GM.charaStageArray.Take(10).All(s => s == 0));
	}

	[Fact]
	public void CancelTooLittleBPAndTenCharactersAreCaught()
	{
		Game g = Game.AfterTutorial();
		g.Do("GameManager.ShowCreate", "DialogManager.OnCloseDialog", W + "13", W + "23", "CreateManager.OnCancel");
		Assert.Equal("", Label(g, "Create/Slot0"));
		g.Do(Words(1));
		Assert.Equal("ことば14", Label(g, "Create/Slot0"));
		g.Do("CreateManager.OnCancel");
		Assert.False(g.Active(D + "dCreateConfirm"));
		Assert.Equal("", Label(g, "Create/Slot2"));
		Assert.Equal(0, g.GM.charaStageArray[1]);

		// The saved free BP is set before Restart, so the relaunch loads 99, below the 100 a
		// creation costs.
		PlayerPrefs.SetInt("PlayerPrefsCurrency_free", 99);
		g = g.Restart();
		g.Do("GameManager.GameStart", "GameManager.ShowCreate");
		g.Do(Words(1));
		g.Do("CreateManager.OnCreate");
		Assert.True(g.Active(D + "dBuyFailed"));
		Assert.Equal(99, g.GM.currency_free);
		Assert.Equal(0, g.GM.charaStageArray[1]);

		// all holds 0 to 10. With a create count of ten and stage 1 in each of the eleven entries,
		// the relaunch is full, so the taps open dCharaMax instead of filling slots.
		int[] all = Enumerable.Range(0, 11).ToArray();
		PlayerPrefs.SetInt("PlayerPrefsCreateCount", 10);
		PlayerPrefsX.SetIntArray("PlayerPrefsCreateID", all);
		PlayerPrefsX.SetIntArray("PlayerPrefsCreateNum", all);
		PlayerPrefsX.SetIntArray("PlayerPrefsCharaStage", all.Select(i => 1).ToArray());
		g = g.Restart();
		g.Do("GameManager.GameStart", "GameManager.ShowCreate", W + "23", W + "24", W + "25");
		Assert.True(g.Active(D + "dCharaMax"));
		Assert.False(g.Active(D + "dCreateConfirm"));
		Assert.Equal("", Label(g, "Create/Slot0"));
		Assert.Equal("ことば23", Label(g, "Create/Word23"));
	}

	/// <summary>
	/// The tutorial creation leaves free BP at 0. After the tutorial, the same words are expected
	/// to fail: 100 BP is taken, createCount stays at the tutorial's 1 and the failure effect
	/// shows.
	/// </summary>
	[Fact]
	public void TheTutorialsCreationIsFreeAndACreatedCharactersWordsFail()
	{
		Game g = new Game();
		g.Do("GameManager.EndOP");
		Create(g, 1);
		Assert.Equal(0, g.GM.currency_free);
		Assert.Equal(1, g.GM.charaStageArray[1]);
		g.Do("GameManager.OnHideStoryCharacter", "wait 2", "GameManager.TutorialEnd", "DialogManager.OnCloseDialog");

		g.Do("GameManager.ShowCreate", "DialogManager.OnCloseDialog");
		g.Do(Words(1));
		g.Do("CreateManager.OnCreate");
		Assert.Equal(400, g.GM.currency_free);
		Assert.Equal(1, g.GM.createCount);
		Assert.True(g.Active(D + "dCreateFailedEffect"));
	}
}
