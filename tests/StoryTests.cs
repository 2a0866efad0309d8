/*
 * Checks the story screen through the Game host. Saved writes an arranged save straight into
 * PlayerPrefs, then restarts so the game loads it. Covered: which icons are unlocked or new,
 * reading a story marking it read only once, the read count and percent, Eve's choice and ending
 * once 103 stories are read, and unlocking Eve's first story.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The story screen: unlocked stories, reading them, the read count and the ending.
public class StoryTests
{
	const string C = "GameManager/MainCamera/", S = C + "Story/", D = C + "Dialog/Window/Content/";

	// A later launch from the game's own save: characters 0..n-1 created in that order, their
	// stories 0..last unlocked and the first `read` of them read; Eve's 0..eveLast unlocked and read.
	static Game Saved(int n, int last, int read, int eveLast = -1, bool ending = false)
	{
		Game g = Game.AfterTutorial();
		// Slot i holds i for each of the first n characters and for Eve in slot 10; other slots
		// hold -1.
		int[] ids = Enumerable.Range(0, 11).Select(i => i < n || i == 10 ? i : -1).ToArray();
		PlayerPrefs.SetInt("PlayerPrefsCreateCount", n);
		PlayerPrefs.SetInt("PlayerPrefsEnding0", ending ? 1 : 0);
		PlayerPrefsX.SetIntArray("PlayerPrefsCreateID", ids);
		PlayerPrefsX.SetIntArray("PlayerPrefsCreateNum", ids);
		PlayerPrefsX.SetIntArray("PlayerPrefsCharaStage", ids.Select(i => i < 0 ? 0 : 1).ToArray());
		// Uncreated slots get -1, Eve gets eveLast, and each created character gets last.
		PlayerPrefsX.SetIntArray("PlayerPrefsAnLockStory", ids.Select(i => i == 10 ? eveLast : i < 0 ? -1 : last).ToArray());
		for (int i = 0; i < 11; i++)
			PlayerPrefsX.SetBoolArray("PlayerPrefsStoryRS" + i, Enumerable.Range(0, 11).Select(k => k < (i == 10 ? eveLast + 1 : read)).ToArray());
		g = g.Restart();
		// GameStart closes the StartUP dialog the restart opens.
		g.Do("GameManager.GameStart");
		return g;
	}

	static string Sprite(Game g, string path) { return g.Get<UISprite>(path).spriteName; }
	static string Talk(Game g) { return g.Active(S + "Talk") ? g.Get<UILabel>(S + "Talk/Text").text : null; }
	static bool Balloon(Game g) { return g.Active(C + "Home/Content/Eve/Balloon"); }

	[Fact]
	public void EachRowShowsItsUnlockedStoriesWithNewOnTheUnread()
	{
		Game g = Saved(2, 4, 2);
		g.Do("GameManager.ShowStory");
		// Character 1 has stories 0..4 unlocked: icons 0 and 1 show the c1_1 thumbnail, 2..4 show
		// c1_2, and icon 5 is locked.
		Assert.Equal(new[] { "thumbnail_c1_1", "thumbnail_c1_1", "thumbnail_c1_2", "thumbnail_c1_2", "thumbnail_c1_2", "lock" },
			Enumerable.Range(0, 6).Select(k => Sprite(g, S + "Row1/Icon" + k)));
		Assert.Equal(new[] { false, false, true, true, true }, Enumerable.Range(0, 5).Select(k => g.Active(S + "Row1/Icon" + k + "/New")));
		Assert.Equal("lock", Sprite(g, S + "Row2/Icon0"));
		Assert.True(g.Active(C + "Menu/StoryButton/New"));
		// 2 characters with 2 read each and none of Eve's make 4, shown as 4%.
		Assert.Equal(4, g.GM.alreadyReadCount);
		Assert.Equal("4%", g.Get<UILabel>(S + "Percent").text);
	}

	[Fact]
	public void EndingATalkMarksTheStoryReadOnce()
	{
		Game g = Game.AfterTutorial();
		CreateTests.Create(g, 3);
		Assert.Equal("カレシ3　第1話", g.Get<UILabel>(S + "Talk/Text").text);
		Assert.Equal("0%", g.Get<UILabel>(S + "Percent").text);

		g.Do("GameManager.OnHideStoryCharacter", "wait 2");
		Assert.False(g.Active(S + "Talk"));
		Assert.True(g.GM.RSArrays[3][0]);
		// Read flags are saved as a bar-joined list, here starting with story 0 read.
		Assert.StartsWith("True|", PlayerPrefs.GetString("PlayerPrefsStoryRS3"));
		Assert.False(g.Active(S + "Row0/Icon0/New"));
		Assert.False(g.Active(C + "Menu/StoryButton/New"));
		Assert.Equal(1, g.GM.alreadyReadCount);
		Assert.Equal("1%", g.Get<UILabel>(S + "Percent").text);

		// Closing the same story again adds nothing to the read count.
		g.Do("GameManager.OnHideStoryCharacter", "wait 2");
		Assert.Equal(1, g.GM.alreadyReadCount);
		Assert.Equal(0, g.GM.notYetReadCount);
	}

	[Fact]
	public void With103ReadEveOpensTheChoiceAndTheEndingClearsTheGame()
	{
		// 10 characters with 10 read each plus Eve's 3 make 103, which shows Eve's balloon.
		Game g = Saved(10, 9, 10, 2);
		Assert.True(Balloon(g));
		g.Do("HomeCharacter.OnTap @" + C + "Home/Content/Eve", "wait 3");
		Assert.Equal("アダム", g.Get<UILabel>(S + "Talk/Text").text);

		g.Do("GameManager.OnHideStoryCharacter", "wait 2");
		// Closing Eve's story with 103 read opens the choice dialog.
		Assert.True(g.Active(D + "dChoices"));
		Assert.Equal(103, g.GM.alreadyReadCount);

		// The first choice plays ending 1 with bgm3, then marks the game cleared with Eve rank 3
		// and saves all three values.
		g.Do("DialogManager.SelectChoises1", "wait 2");
		Assert.True(g.Active(C + "Tutorial/ED1"));
		Assert.Equal("bgm3", g.Get<AudioSource>("GameManager/Audio/BGM").clip.name);
		g.Do("TutorialManager.EndED");
		Assert.False(g.Active(C + "Tutorial/ED1"));
		Assert.True(g.Active(D + "dClear"));
		Assert.True(g.GM.clearFlag);
		Assert.Equal(3, g.GM.getEveRank());
		Assert.True(g.Active(S + "Ending1"));
		Assert.False(g.Active(S + "Ending2"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefsEnding0"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefsClear"));
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerPrefsEveRank"));
	}

	[Fact]
	public void EveWaitsFor103ReadAndNoEndingSeen()
	{
		// With only Eve's first 2 read the count is 102, shown as 99%, and no balloon appears.
		Game g = Saved(10, 9, 10, 1);
		Assert.Equal(102, g.GM.alreadyReadCount);
		Assert.False(Balloon(g));
		Assert.Equal("99%", g.Get<UILabel>(S + "Percent").text);

		// Once ending 0 is saved as seen, the balloon stays hidden and the story screen shows
		// Ending1.
		g = Saved(10, 9, 10, 2, true);
		Assert.False(Balloon(g));
		g.Do("GameManager.ShowStory");
		Assert.True(g.Active(S + "Ending1"));
	}

	[Fact]
	public void ATappedIconPlaysItsStoryAndClosingReadsItOnce()
	{
		Game g = Saved(2, 4, 2);
		string Tap(string icon) { g.Do("StoryButtons.OnTap @" + S + icon, "wait 3"); return Talk(g); }
		g.Do("GameManager.ShowStory");
		// Locked icons start no story.
		Assert.Null(Tap("Row1/Icon5"));
		Assert.Null(Tap("Row2/Icon0"));
		// Row1 icon 0 is already read, so closing it leaves the count at 4.
		Assert.Equal("カレシ1　第1話", Tap("Row1/Icon0"));
		g.Do("GameManager.OnHideStoryCharacter", "wait 3");
		Assert.Equal(4, g.GM.alreadyReadCount);
		// Icon 2 is unread; reading it raises the count to 5 and clears its New mark.
		Assert.Equal("カレシ0　第3話", Tap("Row0/Icon2"));
		Assert.Equal(1, g.GM.tempStage);
		g.Do("GameManager.OnHideStoryCharacter", "wait 3");
		Assert.Null(Talk(g));
		Assert.False(g.Active(S + "Row0/Icon2/New"));
		Assert.Equal("5%", g.Get<UILabel>(S + "Percent").text);
		Assert.StartsWith("True|True|True|False", PlayerPrefs.GetString("PlayerPrefsStoryRS0"));
	}

	[Fact]
	public void TheReadCountUnlocksEvesNextStoryAndItPlaysAtOnce()
	{
		Game g = Saved(1, 9, 9);
		// Nine read is not enough to unlock Eve's next story.
		Assert.False(g.GM.OnConfirmTStoryPercents());
		// Reading story 9 makes 10. The unlock array ends with Eve's slot set to 0, and her first
		// story plays right after.
		g.Do("GameManager.ShowStory", "StoryButtons.OnTap @" + S + "Row0/Icon9", "wait 3", "GameManager.OnHideStoryCharacter", "wait 4");
		Assert.Equal("アダム　第1話", Talk(g));
		Assert.True(g.Active(S + "Row10/Icon0/New"));
		Assert.EndsWith("|0", PlayerPrefs.GetString("PlayerPrefsAnLockStory"));
		g.Do("GameManager.OnHideStoryCharacter", "wait 4");
		Assert.Null(Talk(g));
		Assert.True(g.GM.RSArrays[10][0]);
		// Closing Eve's story marks it read, giving 11, and clears its New mark.
		Assert.Equal(11, g.GM.alreadyReadCount);
		Assert.False(g.Active(S + "Row10/Icon0/New"));
	}
}
