/*
 * Tests the coin store and the upgrade screen by clicking menu buttons, then checking the shown
 * text, button labels, the log and the saved coins and levels. Billing answers unpaid unless
 * InAppPurchaseService.TestAnswersPaid is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 5 and 6: the coin store and the upgrades.</summary>
public class ShopTests : GameTest
{
	[Fact]
	public void Job5_StoreListsPacksAndBillingAnswersUnpaidByDefault()
	{
		Menu(("Pref_Coins", 40));
		Run("click Store");
		var show = Show();
		Assert.Contains("Coins: 40", show);
		Assert.Equal("$0.99", Find("btn1").GetComponentsInChildren<Text>().Single(t => t.name == "Cost").text);
		Assert.Equal("18000 coins", Find("btn5").GetComponentsInChildren<Text>().Single(t => t.name == "Reward").text);
		Run("click btn2");
		Assert.Contains("Coins_Level2 not paid", Log.ToString());
		Assert.Contains("Coins: 40", Show());
		Assert.Equal(40, PlayerProfile.Instance.GetTotalCoins());
	}

	[Fact]
	public void Job5_PaidPurchaseAddsRewardSavesAndRefreshes()
	{
		Menu(("Pref_Coins", 40));
		Run("click Store");
		// The flag is static, so it is reset in finally to keep the unpaid default for other tests
		// even if the click throws.
		InAppPurchaseService.TestAnswersPaid = true;
		try
		{
			Run("click btn2");
		}
		finally
		{
			InAppPurchaseService.TestAnswersPaid = false;
		}
		// 40 starting coins plus the btn2 reward of 1200 gives 1240.
		Assert.Contains("Coins: 1240", Show());
		Assert.Equal(1240, PlayerPrefs.GetInt("Pref_Coins"));
		Assert.Contains("buy_item_success :: name = Coins_Level2", Log.ToString());
	}

	/// <summary>
	/// Counts white images under the item's bar. One more is expected per bought level.
	/// </summary>
	static int WhiteBars(string item) => Find(item + "Bar").GetComponentsInChildren<Image>().Count(i => i.color == Color.white);

	[Fact]
	public void Job6_BuyingAnUpgradeRaisesLevelTakesCostAndSaves()
	{
		Menu(("Pref_Coins", 120));
		Run("click Upgrade");
		var show = Show();
		Assert.Contains("Coins: 120", show);
		Assert.Contains("MissilesCost: 50", show);
		int bars = WhiteBars("Missiles");
		Run("click ButtonMissiles");
		show = Show();
		// 120 minus the cost of 50 leaves 70, and the next level costs 100.
		Assert.Contains("Coins: 70", show);
		Assert.Contains("MissilesCost: 100", show);
		Assert.Equal(bars + 1, WhiteBars("Missiles"));
		Assert.Equal(1, PlayerPrefs.GetInt("MISSILES_LEVEL"));
		Assert.Equal(70, PlayerPrefs.GetInt("Pref_Coins"));
		Assert.Contains("upgrade_item :: item_name = MISSILES_LEVEL :: level_achieved = 1", Log.ToString());
	}

	/// <summary>Too few coins, or an item at the top level (5), leave level, coins and saves alone.</summary>
	[Theory]
	[InlineData(1, 99)]
	[InlineData(5, 5000)]
	public void Upgrade_RefusedForTooFewCoinsOrTopLevel(int level, int coins)
	{
		// Case one has 99 coins, too few for level 1. Case five is already at the top level
		// despite 5000 coins.
		Menu(("Pref_Coins", coins), ("SHIELD_LEVEL", level));
		Run("click Upgrade");
		Run("click ButtonShield");
		Assert.Equal(level, PlayerProfile.Instance.GetUpgradeLevel("SHIELD_LEVEL"));
		Assert.Contains("Coins: " + coins, Show());
		Assert.Equal(coins, PlayerProfile.Instance.GetTotalCoins());
		Assert.Equal(level, PlayerPrefs.GetInt("SHIELD_LEVEL"));
	}
}
