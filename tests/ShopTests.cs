/*
 * Exercises the shop through the Game host. Covered: buying consumables with BP, the count limits
 * and prices, a failed buy, non-consumables that must survive a restart, the reward video in and
 * out of the shop, banner and interstitial ads, and the triple promotion. The Shop helper opens
 * the shop after the tutorial and closes the dialog it shows on entry.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class ShopTests
{
	const string S = "GameManager/MainCamera/Shop/", D = "GameManager/MainCamera/Dialog/Window/Content/", BP = "GameManager/MainCamera/Common/BP";
	static string Text(Game g, string p) { return g.Get<UILabel>(p).text; }
	static bool On(Game g, string p) { return g.Get<UIButton>(p).isEnabled; }
	/// <summary>
	/// Counts literal occurrences in the host output; Escape keeps the text from being read as a
	/// pattern.
	/// </summary>
	static int Count(string o, string s) { return Regex.Matches(o, Regex.Escape(s)).Count; }
	static Game Shop() { Game g = Game.AfterTutorial(); g.Do("GameManager.ShowShop", "DialogManager.OnCloseDialog"); return g; }

	[Fact]
	public void BuyingWithBP()
	{
		Game g = Shop();
		// Item 2 at 150 BP, raised twice to 3: 450 of the 500 BP, leaving 50. Owned goes from 1 to
		// 4.
		g.Do("ShopManager.selectItem 2", "dBuyConfirm.OnRight", "dBuyConfirm.OnRight");
		Assert.Equal("3コ 450BP", Text(g, D + "dBuyConfirm/Count"));
		g.Do("GameManager.OnBuySelectItem");
		Assert.Equal("50", Text(g, BP));
		Assert.True(g.Active(D + "dBuySuccess"));
		Assert.Equal("所持数 4コ", Text(g, D + "dBuySuccess/Count"));
		Assert.Equal("所持数 4コ", Text(g, S + "Items/Item2/Count"));
	}

	[Fact]
	public void CountBoundsAndItem5Price()
	{
		Game g = Shop();
		// Item 0 costs 50 BP a piece. The count starts at 1 with Left disabled and stops at 10
		// (500 BP) with Right disabled.
		g.Do("ShopManager.selectItem 0");
		Assert.False(On(g, D + "dBuyConfirm/Left"));
		g.Do(Enumerable.Repeat("dBuyConfirm.OnRight", 9).ToArray());
		Assert.Equal("10コ 500BP", Text(g, D + "dBuyConfirm/Count"));
		Assert.False(On(g, D + "dBuyConfirm/Right"));
		g.Do(Enumerable.Repeat("dBuyConfirm.OnLeft", 9).ToArray());
		Assert.Equal("1コ 50BP", Text(g, D + "dBuyConfirm/Count"));
		Assert.False(On(g, D + "dBuyConfirm/Left"));
		Assert.True(On(g, D + "dBuyConfirm/Right"));
		// Item 5 is sold one at a time for 100 BP; after one purchase its price reads 130.
		g.Do("DialogManager.OnCloseDialog", "ShopManager.selectItem 5");
		Assert.Equal("1コ 100BP", Text(g, D + "dBuyConfirm/Count"));
		Assert.False(On(g, D + "dBuyConfirm/Right"));
		g.Do("GameManager.OnBuySelectItem", "DialogManager.OnCloseDialog", "ShopManager.selectItem 5");
		Assert.Equal("1コ 130BP", Text(g, D + "dBuyConfirm/Count"));
	}

	[Fact]
	public void TooLittleBPFails()
	{
		Game g = Shop();
		// Two of item 4 cost more than 500 BP, so the buy fails with BP and holdings unchanged.
		g.Do("ShopManager.selectItem 4", "dBuyConfirm.OnRight", "GameManager.OnBuySelectItem");
		Assert.True(g.Active(D + "dBuyFailed"));
		Assert.Equal("500", Text(g, BP));
		Assert.Equal(1, g.GM.consumeItems[4]);
		Assert.Equal("所持数 1コ", Text(g, S + "Items/Item4/Count"));
	}

	[Fact]
	public void NonConsumablesAndRestart()
	{
		Game g = Game.AfterTutorial();
		g.Do("GameManager.getHart");
		// The purchase handlers are called on GameManager directly, since the host refuses a typed
		// purchase. The BP totals pin what getHart and the purchases add together: 502, then 506
		// after NonConsume3 and another getHart, then 1,006.
		g.GM.OnBuyNonConsume1();
		g.GM.OnBuyNonConsume2();
		Assert.Equal("502", Text(g, BP));
		Assert.True(On(g, S + "Triple/NonConsume5"));
		Assert.False(g.GM.tripleFlag);
		g.GM.OnBuyNonConsume3();
		g.Do("GameManager.getHart");
		Assert.Equal("506", Text(g, BP));
		g.GM.OnBuyNonConsume4();
		g.GM.OnBuyNonConsume4();
		Assert.Equal("1,006", Text(g, BP));
		// The same checks run before and after a restart, so every purchase effect must come from
		// the save.
		for (int r = 0; r < 2; r++) {
			for (int i = 1; i <= 4; i++) Assert.False(On(g, S + "Items/NonConsume" + i));
			Assert.False(On(g, S + "Triple/NonConsume5"));
			UISprite gauge = g.Get<UISprite>("GameManager/MainCamera/Common/StrokeGauge");
			Assert.Equal("nade_gauge_3", gauge.spriteName);
			Assert.Equal(0.5f, gauge.fillAmount);
			Assert.Equal("item_16", g.Get<UISprite>("GameManager/MainCamera/Common/StrokeIcon").spriteName);
			Assert.Equal("botti_plus", g.Get<UISprite>("GameManager/MainCamera/Home/Content/Hart1/BP2").spriteName);
			g = g.Restart();
		}
		// After these purchases, starting the game shows no banner.
		Assert.Equal(0, Count(g.Do("GameManager.GameStart"), "showCustomSizeAd"));
	}

	[Fact]
	public void RewardVideoOnShop()
	{
		Game g = Shop();
		// The Movie button enables only after 6 seconds in the shop.
		g.Do("wait 6");
		Assert.True(On(g, S + "Items/Movie"));
		g.Do("DialogManager.ShowUnityAds", "wait 2");
		Assert.Equal("3", Text(g, D + "dUnityAds/Count"));
		// In the shop the video pays 60 BP after a 3-second count; the dialog then closes and the
		// button stays off, even across a restart.
		Assert.Contains("60BP", Text(g, D + "dUnityAds/Reward"));
		Assert.Contains("[ad] playMovieReward", g.Do("wait 3"));
		Assert.Equal("560", Text(g, BP));
		Assert.False(g.Active(D + "dUnityAds"));
		Assert.False(On(g, S + "Items/Movie"));
		g = g.Restart();
		g.Do("wait 6");
		Assert.False(On(g, S + "Items/Movie"));
	}

	[Fact]
	public void RewardVideoClosedOrOffShop()
	{
		Game g = Game.AfterTutorial();
		// Closing the video dialog early pays nothing. Outside the shop the reward is 30 BP, paid
		// as soon as OnShow runs.
		Assert.DoesNotContain("playMovieReward", g.Do("DialogManager.ShowUnityAds", "wait 1", "dUnityAds.OnClose", "wait 6"));
		Assert.Equal("500", Text(g, BP));
		g.Do("DialogManager.ShowUnityAds");
		Assert.Contains("30BP", Text(g, D + "dUnityAds/Reward"));
		g.Do("dUnityAds.OnShow");
		Assert.Equal("530", Text(g, BP));
	}

	[Fact]
	public void BannersAndInterstitials()
	{
		Game g = new Game();
		// Before the tutorial ends no banner is shown.
		Assert.DoesNotContain("showCustomSizeAd", g.Do("GameManager.EndOP", "GameManager.ShowHome", "GameManager.ShowInter"));
		g.Do("GameManager.TutorialEnd", "DialogManager.OnCloseDialog");
		// Only Home and Select show the banner; the other screens hide it.
		foreach (string s in new[] { "Home", "Select" })
			Assert.Contains("showCustomSizeAd", g.Do("GameManager.Show" + s));
		foreach (string s in new[] { "Story", "Create", "Detail 10", "Shop" }) {
			string o = g.Do("GameManager.Show" + s);
			Assert.Contains("hideCustomSizeAd", o);
			Assert.DoesNotContain("showCustomSizeAd", o);
		}
		int inter = Count(g.Do(Enumerable.Repeat("GameManager.ShowInter", 200).ToArray()), "showIntersAd");
		// Interstitials are random; the ranges accept 20 to 55 of 200 ShowInter calls and 50 to 80
		// of 100 ShowMoveInter calls.
		Assert.InRange(inter, 20, 55);
		int move = Count(g.Do(Enumerable.Repeat("GameManager.ShowMoveInter", 100).Append("wait 1").ToArray()), "showIntersAd");
		Assert.InRange(move, 50, 80);
		// NonConsume4 stops both banners and interstitials.
		g.GM.OnBuyNonConsume4();
		string after = g.Do("GameManager.ShowHome", "GameManager.ShowInter", "GameManager.ShowMoveInter", "wait 1");
		Assert.DoesNotContain("showCustomSizeAd", after);
		Assert.DoesNotContain("showIntersAd", after);
	}

	[Fact]
	public void TriplePromo()
	{
		Game g = Game.AfterTutorial();
		// The promotion is offered once: ShowPromo clears tripleFlag, which stays false after a
		// restart.
		Assert.True(g.GM.tripleFlag);
		g.Do("DialogManager.ShowPromo");
		Assert.False(g.GM.tripleFlag);
		Assert.True(g.Active(D + "dPromo"));
		g.Do("GameManager.OnPromotion");
		// OnPromotion shows the Triple panel in place of the items, and leaving and reopening the
		// shop shows the items again.
		Assert.True(g.Active(S + "Triple/NonConsume5"));
		Assert.False(g.Active(S + "Items"));
		g.Do("GameManager.ShowHome", "GameManager.ShowShop");
		Assert.True(g.Active(S + "Items"));
		Assert.False(g.Restart().GM.tripleFlag);
	}
}
