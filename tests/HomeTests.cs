/*
 * Tests the home screen through Game's typed lines: tappable BP pieces in Hart groups, character
 * balloons, the movie BP, the link balloon and the bought double-pay look. Make creates a
 * character and returns home. BalloonsOn lists the home character slots whose balloon is active,
 * so long waits can be checked for which balloons appeared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
	const string C = "GameManager/MainCamera/Home/Content/";

	static void Make(Game g, int c)
	{
		g.Do("GameManager.CreateCharacter " + c, "wait 2", "CreateEffect.EndOK", "LoadingManager.OnEnd", "GameManager.OnHideStoryCharacter", "wait 2", "GameManager.ShowHome");
	}
	static string[] BalloonsOn(Game g) { return Enumerable.Range(0, 10).Select(i => C + "Chara" + i).Where(p => g.Active(p + "/Balloon")).ToArray(); }
	/// <summary>
	/// Tap("Hart1/BP2") taps piece 2 of Hart group 1 on the home content.
	/// </summary>
	static string Tap(string bp) { return "HartManager.OnTap @" + C + bp; }

	[Fact]
	public void BpReturnsInsideTheScreenAndATapPaysOut()
	{
		Game g = Game.AfterTutorial();
		// After OnBuyNonConsume1, one tap pays 2 BP (500 to 502), emits 4 particles and plays
		// botti. The piece hides and returns 6.1 s later inside X_L..X_R and Y_B..Y_T.
		g.GM.OnBuyNonConsume1();
		g.Do(Tap("Hart1/BP2"));
		Assert.False(g.Active(C + "Hart1/BP2"));
		Assert.Equal("502", g.Get<UILabel>("GameManager/MainCamera/Common/BP").text);
		Assert.Equal(4, g.GM.BPPartcle.emitted);
		Assert.True(g.Active("GameManager/HartEffectPool/Effect0"));
		Assert.Equal("botti", g.Get<AudioSource>("GameManager/Audio/SE").oneShots.Last().name);
		Assert.Equal(0.5f, g.Get<UISprite>("GameManager/MainCamera/Common/StrokeGauge").fillAmount);

		g.Do("wait 6.1");
		Assert.True(g.Active(C + "Hart1/BP2"));
		Vector3 p = g.Get<Transform>(C + "Hart1/BP2").position;
		Assert.InRange(p.x, g.GM.X_L, g.GM.X_R);
		Assert.InRange(p.y, g.GM.Y_B, g.GM.Y_T);
		Assert.Equal(0.55f, g.Get<UISprite>("GameManager/MainCamera/Common/StrokeGauge").fillAmount, 3);
	}

	[Fact]
	public void AHartShowsNoMoreThanFiveAndMovesNoneAlreadyOn()
	{
		Game g = Game.AfterTutorial();
		// On counts Hart0's active pieces. With two tapped, 4 are on after 6.1 s and all 5 after
		// 12 s more, while untapped BP0 keeps its x.
		int On() { return Enumerable.Range(0, 5).Count(j => g.Active(C + "Hart0/BP" + j)); }
		Vector3 p = g.Get<Transform>(C + "Hart0/BP0").position;
		g.Do(Tap("Hart0/BP1"), Tap("Hart0/BP3"), "wait 6.1");
		Assert.Equal(4, On());
		Assert.True(g.Active("GameManager/HartEffectPool/Effect1"));
		g.Do("wait 12");
		Assert.Equal(5, On());
		Assert.Equal(p.x, g.Get<Transform>(C + "Hart0/BP0").position.x);
	}

	[Fact]
	public void ATappedBalloonPopsTheCharacterOutAndPaysOnReturn()
	{
		Game g = Game.AfterTutorial();
		Make(g, 3);
		g.GM.charaStageArray[3] = 3; // 進化済み（LP 100% は詳細画面のなでなでが要る）
		g.Do("wait 30");
		// With stage 3 set directly and 30 s waited, only the one home character shows a balloon.
		Assert.Equal(new[] { C + "Chara0" }, BalloonsOn(g));

		g.Do("HomeCharacter.OnTap @" + C + "Chara0", "wait 4");
		Assert.False(g.Active(C + "Chara0/Balloon"));
		Assert.False(g.Active(C + "Chara0"));
		Assert.Equal("チハルが好きだ（3-3-0）", g.Get<UILabel>("GameManager/MainCamera/Balloon/Text").text);
		Assert.Equal("voice3_3_10", g.Get<AudioSource>("GameManager/Audio/VOICE").oneShots.Last().name);
		Assert.Equal(new[] { "Face1", "Body1" }, g.Get<Animator>("GameManager/Characters/Stage3/Chara3").triggers);

		string bp = g.Get<UILabel>("GameManager/MainCamera/Common/BP").text;
		// The balloon tap's 20 BP arrives only after HideHomeCharacter and the three-second
		// return.
		g.Do("GameManager.HideHomeCharacter", "wait 3");
		Assert.True(g.Active(C + "Chara0"));
		Assert.False(g.Active("GameManager/MainCamera/Balloon"));
		Assert.Equal(int.Parse(bp) + 20, g.GM.currency_free);

		// バルーンなし：ランダムなセリフ、BP なし
		g.Do("HomeCharacter.OnTap @" + C + "Chara0", "wait 4", "GameManager.HideHomeCharacter", "wait 3");
		Assert.Matches("（3-3-[12]）$", g.Get<UILabel>("GameManager/MainCamera/Balloon/Text").text);
		Assert.Equal(int.Parse(bp) + 20, g.GM.currency_free);
		Assert.True(g.Active(C + "Chara0"));
	}

	[Fact]
	public void TwoBalloonsAtMostAndOneAlreadyOnIsNotCountedTwice()
	{
		Game g = Game.AfterTutorial();
		Make(g, 0);
		g.Do("wait 60");
		// One character alone gets one balloon in 60 s. With five characters and 90 s more, only
		// two are on, and Chara0's is counted once.
		Assert.Single(BalloonsOn(g));
		for (int c = 1; c < 5; c++) Make(g, c);
		g.Do("wait 90");
		Assert.Equal(new[] { C + "Chara0", C + "Chara3" }, BalloonsOn(g));
	}

	[Fact]
	public void TheMovieBpPulsesAndItsVideoPays30()
	{
		Game g = Game.AfterTutorial();
		// The movie BP shows between 59 and 61 s and pulses above scale 1. Its tap opens the ad
		// dialog, and the reward printed within 6 s takes 500 to 530.
		g.Do("wait 59");
		Assert.False(g.Active(C + "MovieBP"));
		g.Do("wait 2");
		Assert.True(g.Active(C + "MovieBP"));
		Assert.True(g.Get<Transform>(C + "MovieBP/Sprite").localScale.x > 1);

		g.Do("movieHart.OnTap");
		Assert.False(g.Active(C + "MovieBP"));
		Assert.True(g.Active("GameManager/HartEffectPool/Effect0"));
		Assert.True(g.Active("GameManager/MainCamera/Dialog/Window/Content/dUnityAds"));
		string o = g.Do("wait 6");
		Assert.Contains("[ad] playMovieReward", o);
		Assert.Equal(530, g.GM.currency_free);
	}

	[Fact]
	public void TheLinkBalloonShowsOnHomeAndShowKanojoHidesIt()
	{
		Game g = Game.AfterTutorial();
		// After 61 s the link balloon is on; ShowKanojo hides it and opens its dialog.
		g.Do("wait 61");
		Assert.True(g.Active(C + "LinkBalloon"));
		g.Do("DialogManager.ShowKanojo");
		Assert.False(g.Active(C + "LinkBalloon"));
		Assert.True(g.Active("GameManager/MainCamera/Dialog/Window/Content/dKanojo"));
	}

	[Fact]
	public void BottiPlusGivesEveryBpThePlusLookAndDoublePoints()
	{
		Game g = Game.AfterTutorial();
		// OnBuyNonConsume3 doubles a tap's pay to 4 and gives every piece the botti_plus sprite.
		// After Restart the sprite stays and a tap pays 4 more, reaching 508.
		g.GM.OnBuyNonConsume3();
		g.Do(Tap("Hart2/BP4"));
		Assert.Equal(504, g.GM.currency_free);
		Assert.All(g.GM.hartManager.SelectMany(h => h.GetComponentsInChildren<UISprite>()), s => Assert.Equal("botti_plus", s.spriteName));

		g = g.Restart();
		g.Do("GameManager.GameStart", "wait 6.1", Tap("Hart0/BP0"));
		Assert.Equal("botti_plus", g.Get<UISprite>(C + "Hart1/BP0").spriteName);
		Assert.Equal(508, g.GM.currency_free);
	}
}
