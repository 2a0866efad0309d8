/*
 * Drives the game through the Game host, which runs text lines: "Type.Method args" calls a
 * handler, "@path" names the object whose component receives it, and "wait n" advances time.
 * Assertions read the scene by object path and component fields. Tests cover settings that must
 * survive a restart, dialog frames and paging, the review and link flow, sharing, the motion
 * preview with its speed limits, and several small components.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Settings, dialogs, sharing, the motion preview and the small components.
public class SettingsTests
{
	/// <summary>
	/// Path prefixes: C is the main camera, D the dialog window, S the motion preview panel, A the
	/// audio sources.
	/// </summary>
	const string C = "GameManager/MainCamera/", D = C + "Dialog/Window/", S = C + "Sample/", A = "GameManager/Audio/";
	static readonly string[] Screens = { "Home", "Story", "Create", "Select", "Detail", "Shop", "Setting" };

	static string Text(Game g, string path) { return g.Get<UILabel>(path).text; }
	/// <summary>
	/// Returns only x and y of the local position, found by full scene path.
	/// </summary>
	static (float, float) XY(Game g, string path) { Vector3 v = PlayerLoop.Find(path).transform.localPosition; return (v.x, v.y); }
	/// <summary>
	/// Writes a private instance field by reflection; a misspelt name makes GetField return null
	/// and the call throw.
	/// </summary>
	static void Set(object o, string f, object v) { o.GetType().GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v); }
	/// <summary>
	/// Word N's x scale shows whether that word has grown in yet.
	/// </summary>
	static float Scale(Game g, int w) { return PlayerLoop.Find(C + "Create/Word" + w).transform.localScale.x; }

	[Fact]
	public void SettingsFlipAndARestartKeepsThem()
	{
		Game g = Game.AfterTutorial();
		// Each sound and push toggle is flipped once from its default. Opening the name form must
		// hide the Setting screen until HideNameForm brings it back.
		g.Do("GameManager.ShowSetting", "GameManager.BGM_ONOFF", "GameManager.SE_ONOFF", "GameManager.VOICE_ONOFF", "GameManager.PUSH_ONOFF", "DialogManager.ShowNameForm");
		Assert.False(g.Active(C + "Setting"));
		Assert.True(g.Active(C + "Dialog/NameForm"));
		g.Do("GameManager.UserNameChange Aki true", "DialogManager.HideNameForm");
		Assert.True(g.Active(C + "Setting"));
		Assert.False(g.Active(C + "Dialog/NameForm"));
		Assert.True(g.Get<AudioSource>(A + "VOICE").mute);
		// Restart reloads from the save, so the mutes, flags and name checked next must have been
		// written to it.
		g = g.Restart();
		Assert.True(g.Get<AudioSource>(A + "BGM").mute && g.Get<AudioSource>(A + "SE").mute && g.Get<AudioSource>(A + "VOICE").mute);
		Assert.False(g.GM.voiceFlag || g.GM.pushFlag);
		Assert.Equal("ぼっちゆーユーザー名：Aki", Text(g, C + "Setting/UserName"));
		// With push off, a pause schedules no notification.
		Assert.DoesNotContain("[notify] in", g.Do("pause"));
	}

	[Fact]
	public void DialogsCloseAtTheFrameCornerThePagerStopsAtItsEnds()
	{
		Game g = Game.AfterTutorial();
		g.Do("DialogManager.ShowCredit");
		Assert.True(g.Active(D + "Content/dCredit") && g.Active(D + "Frame/Close"));
		// Close sits at the frame corner, which differs per dialog: (195,145) for Credit,
		// (265,215) for HowTo.
		Assert.Equal((195f, 145f), XY(g, D + "Frame/Close"));
		// Two OnRight calls move HowTo from page 0 to its last page 2. The sprite counts pages
		// from 0 and the label from 1.
		g.Do("DialogManager.OnCloseDialog", "DialogManager.ShowHowTo", "dHowTo.OnRight", "dHowTo.OnRight");
		Assert.Equal((265f, 215f), XY(g, D + "Frame/Close"));
		string h = D + "Content/dHowTo/";
		Assert.False(g.Get<UIButton>(h + "Right").isEnabled);
		Assert.Equal("howtoplay_2", g.Get<UISprite>(h + "Page").spriteName);
		Assert.Equal("遊び方3", Text(g, h + "Text"));
		g.Do("dHowTo.OnLeft", "dHowTo.OnLeft");
		Assert.False(g.Get<UIButton>(h + "Left").isEnabled);
		Assert.Equal("遊び方1", Text(g, h + "Text"));
		g.Do("DialogManager.OnCloseDialog");
		Assert.False(g.Active(D + "Frame/Close"));
	}

	[Fact]
	public void ReviewLaterReturnsOnTheThirdCallTheLinkGoesForGood()
	{
		Game g = Game.AfterTutorial();
		g.Do("DialogManager.ShowReview");
		Assert.True(g.Active(D + "Content/dReview"));
		// After "later", the next two ShowReview calls show dKanojo instead; the third shows
		// dReview again.
		g.Do("DialogManager.OnAfterReview", "DialogManager.ShowReview", "DialogManager.ShowReview");
		Assert.True(g.Active(D + "Content/dKanojo"));
		g.Do("DialogManager.ShowReview");
		Assert.True(g.Active(D + "Content/dReview"));
		Assert.Contains("[OpenURL] https://app.example/android", g.Do("DialogManager.OnReview"));
		Assert.True(g.Active(D + "Content/dKanojo"));
		Assert.Contains("[OpenURL] https://app.example/kanojo", g.Do("GameManager.OpenKanojoURL"));
		// Opening the Kanojo URL closes the frame and hides the common link button. From then on
		// ShowReview shows nothing, and linkFlag stays false after a restart.
		Assert.False(g.Active(D + "Frame") || g.Active(C + "Common/LinkButton"));
		g.Do("DialogManager.ShowReview");
		Assert.False(g.Active(D + "Frame"));
		Assert.False(g.Restart().GM.linkFlag);
	}

	[Fact]
	public void TweetCopiesTheImageAndPostsLineEscapesTheText()
	{
		Game g = Game.AfterTutorial();
		string img = Path.Combine(g.SaveDir, "share_logo.jpg");
		// The detail screen needs its 3 seconds before sharing; the tweet's text names creation
		// 10.
		string o = g.Do("GameManager.ShowDetail 10", "wait 3", "DialogManager.ShowShare", "GameManager.OndTweet", "wait 1");
		Assert.False(g.Active(D + "Content/dShare"));
		Assert.Contains("[share] Twitter カレシを想像して「想像10」が創造されました！", o);
		Assert.Contains(" " + img, o);
		// The shared image is a byte-for-byte copy of the streaming asset placed in the save
		// folder.
		Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "share_logo.jpg")), File.ReadAllBytes(img));
		o = g.Do("DialogManager.ShowShare", "GameManager.OndFaceBook", "wait 1");
		// The OndFaceBook handler opens a LINE message URL with the text percent-escaped in
		// lowercase hex.
		Assert.Contains("[OpenURL] http://line.naver.jp/R/msg/text/?%e3%82%ab%e3%83%ac%e3%82%b7", o);
	}

	static Game Preview(int stage)
	{
		Game g = Game.AfterTutorial();
		// Sets character 0 to the given stage, then opens the preview through the Motion button's
		// UIButtonActivate. Stage 1 here plays on the Stage2 object.
		g.Do("GameManager.OnMotionTest 0 " + stage, "wait 2", "GameManager.ShowSetting", "UIButtonActivate.OnClick @" + C + "Setting/Motion");
		return g;
	}

	[Fact]
	public void TheMotionPreviewListsPicksPlaysAndGoesBack()
	{
		Game g = Preview(1);
		Assert.Equal("呆れる", Text(g, S + "Face/6/Label"));
		Assert.Equal("無し", Text(g, S + "Face/7/Label"));
		// This stage has fewer faces, so slot 7 reads as empty and is disabled.
		Assert.False(g.Get<UIButton>(S + "Face/7").isEnabled);
		// The triggers follow the tapped objects: Face/2 gives Face2 and Body/3 gives Body3, and
		// Play sends both to the stage's character. One SpeedUP raises 1.0 to 1.1.
		g.Do("Sample.OnBody @" + S + "Face/2", "Sample.OnFace @" + S + "Body/3", "Sample.Play", "Sample.SpeedUP");
		Assert.Equal("照れ", Text(g, S + "FaceName"));
		Assert.Equal("驚く", Text(g, S + "BodyName"));
		Assert.Equal(new[] { "Face2", "Body3" }, g.Get<Animator>("GameManager/Characters/Stage2/Chara0").triggers.TakeLast(2));
		Assert.Equal("1.1", Text(g, S + "Speed"));
		Assert.Equal(1.1f, Time.timeScale, 3);
		g.Do("Sample.OnBack");
		Assert.False(g.Active(C + "Sample"));
		// Leaving the preview puts Time.timeScale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void StageThreeHasItsOwnListSpeedStaysInHalfToDouble()
	{
		Game g = Preview(2);
		Assert.Equal("照れ", Text(g, S + "Face/7/Label"));
		Assert.False(g.Get<UIButton>(S + "Body/3").isEnabled);
		// Eight 0.1 steps down from 1.0 would reach 0.2, but the speed stops at 0.5.
		g.Do(Enumerable.Repeat("Sample.SpeedDown", 8).ToArray());
		Assert.Equal(("0.5", 0.5f), (Text(g, S + "Speed"), Time.timeScale));
		// Twenty steps up from 0.5 would reach 2.5, but the speed stops at 2.0, shown with one
		// decimal.
		g.Do(Enumerable.Repeat("Sample.SpeedUP", 20).ToArray());
		Assert.Equal(("2.0", 2f), (Text(g, S + "Speed"), Time.timeScale));
	}

	[Fact]
	public void TheSmallComponentsDoTheirWork()
	{
		Game g = new Game();
		int blits = Graphics.screen.blits;
		g.Do("wait 0.5");
		// Half a second of frames adds exactly 10 blits, the last through a material named
		// "filter".
		Assert.Equal(blits + 10, Graphics.screen.blits);
		Assert.Equal("filter", Graphics.screen.lastMaterial.name);
		UI2DSprite s = g.Get<UI2DSprite>(C + "Sprites2D/Sprite1");
		Assert.Equal(("deco1", "ui2d"), (s.sprite2D.name, s.material.name));
		Assert.Null(g.Get<SpriteRenderer>(C + "Sprites2D/Sprite1"));
		float hand = XY(g, C + "Tutorial/OP/Hand").Item1;
		Assert.True(hand < -50);
		g.Do("wait 2");
		// The OP hand starts left of -50 and is back at the same x, to one decimal, two seconds
		// later.
		Assert.Equal(hand, XY(g, C + "Tutorial/OP/Hand").Item1, 1);
		g.Do("GameManager.ShowCreate", "wait 1");
		// The Create words grow in at different times: after 1 second word 13 is full size and
		// word 42 is still 0; one second more brings 42 to full.
		Assert.Equal((1f, 0f), (Scale(g, 13), Scale(g, 42)));
		g.Do("wait 1");
		Assert.Equal(1f, Scale(g, 42));
		TestModeSetting t = g.Get<TestModeSetting>(C + "TestMode");
		g.Do("TestModeSetting.OnValidate");
		// With its starting fields, OnValidate leaves only Create shown.
		Assert.Equal("Create", string.Join(",", Screens.Where(n => g.Active(C + n))));
		foreach (bool on in new[] { true, false }) {
			// cancel is cleared on every pass so each OnValidate applies showTestModeON: on shows
			// every screen and sets the Shop background alpha to 1, off hides them all and sets it
			// to 0.
			Set(t, "cancel", false);
			Set(t, "showTestModeON", on);
			g.Do("TestModeSetting.OnValidate");
			Assert.All(Screens, n => Assert.Equal(on, g.Active(C + n)));
			Assert.Equal(on ? 1f : 0f, g.Get<UISprite>(C + "Shop/Background").alpha);
		}
	}
}
