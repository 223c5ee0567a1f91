/*
 * Exercises the InApp shop: previews that swap model, sword and shield, coin purchases and the
 * not-enough path, the rewarded video, the no-ads grant and remove-ads panel, and starting a level
 * with the chosen gear. Coins and ownership are read from GlobalValue, PlayerPrefs and DBManager.
 */
using Invector.vMelee;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void PreviewShowsTheOutfitSwordAndShieldOnTheChosenModel()
	{
		Open("InApp");
		// Outfit2 swaps the Knight for the Warrior model, and the later sword and shield picks are
		// shown on that model.
		Do("click Outfit2", "click Sword3", "click Shield4", "wait 3");
		Assert.False(Shown("Knight"));
		Assert.Equal("Warrior Leather", Get<SkinnedMeshRenderer>("Warrior Body").material.name);
		Assert.True(Shown("Warrior Sword 3") && Shown("Warrior Shield 4"));
		Assert.Equal("25", TextOf("SwordDamage"));
		Assert.Equal("750", TextOf("SwordPrice"));
		Assert.Equal("1000", TextOf("ShieldPrice"));
		Assert.Equal(0.52f, Get<Image>("DefenceRate").fillAmount, 2);
		Assert.Equal(0.6f, Get<Image>("DefenceRange").fillAmount, 2);
		Do("click Outfit1");
		Assert.Equal("Knight Gold", Get<SkinnedMeshRenderer>("Knight Body").material.name);
	}

	[Fact]
	public void BuyingDeductsCoinsAndOwnsTheItemOrFiresNotEnough()
	{
		GlobalValue.TotalCoins = 1000;
		Open("InApp");
		// Sword3 costs 750, so 1000 coins leave 250; the 1000-coin shield is then refused and the
		// coins stay at 250.
		Do("click Sword3", "click BuySword");
		Assert.Equal(250, GlobalValue.TotalCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("Knight Sword"));
		Assert.False(Shown("BuySword"));
		Do("click Shield4", "click BuyShield");
		Assert.Equal(250, GlobalValue.TotalCoins);
		Assert.True(Shown("NotEnoughCoins"));
	}

	[Fact]
	public void RewardedVideoPaysOnceAfterTwoVisitsAndFreeCoinsPayDirectly()
	{
		Open("InApp");
		// Two opens come before the video pays; 500 coins are paid and logged once, and a second
		// video pays 500 more.
		Open("InApp");
		Do("click Sword9", "click BuySword", "click WatchVideo");
		Assert.Equal(500, GlobalValue.TotalCoins);
		Assert.True(Shown("WatchAgain"));
		Assert.False(Shown("NotEnoughCoins"));
		Assert.Equal(1, Logged("Analytics: earn_virtual_currency value=500"));
		Do("click BuySword", "click WatchVideoYes");
		Assert.Equal(1000, GlobalValue.TotalCoins);
	}

	[Fact]
	public void NoAdsPurchaseGrants5000CoinsOnce()
	{
		// Opening the shop twice with no_ads bought still leaves 5000 coins, so the grant is made
		// once.
		DBManager.SetPurchase("no_ads", 1);
		Open("InApp");
		Do("wait 0.1");
		Open("InApp");
		Do("wait 0.1");
		Assert.Equal(5000, GlobalValue.TotalCoins);
	}

	[Fact]
	public void PlayLevelRevertsUnownedPreviewsAndSavesTheChoice()
	{
		PlayerPrefs.SetInt("Steel Sword", 1);
		Open("InApp");
		// Shield5 is not owned, so pressing Play reverts it to Shield 0 and saves that shield's
		// defence values, while Sword2, with Steel Sword owned, is kept.
		Do("click Outfit2", "click Sword2", "click Shield5", "click PlayButton");
		Assert.True(Shown("Warrior Shield 0"));
		Assert.False(Shown("PlayButton"));
		Do("wait 2");
		Assert.Equal(2, GlobalValue.OutfitIndex);
		Assert.Equal(2, GlobalValue.SwordIndex);
		Assert.Equal(0, GlobalValue.ShieldIndex);
		Assert.Equal(20, GlobalValue.ShieldDefenceRate);
		Assert.Equal(60, GlobalValue.ShieldDefenceRange);
		Do("click Home");
		Assert.Equal("Loading", Scene);
		Open("InApp");
		Do("click HomeButton");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void RemoveAdsShowsThePriceAndTheRefusalAndHidesOnceBought()
	{
		Open("InApp");
		Do("click RemoveAdsButton");
		Assert.Equal("No Ads Icon", Get<Image>("AdsIcon").sprite.name);
		Assert.Equal("$1.99", TextOf("AdsPrice"));
		// With no store available, Buy Now closes the panel and reports failure without recording
		// the purchase.
		Do("click BuyNow");
		Assert.False(Shown("RemoveAdsPanel"));
		Assert.Equal("Purchase failed: the store is not available.", TextOf("Confirmation"));
		Assert.False(DBManager.isPurchased("no_ads"));

		DBManager.SetPurchase("no_ads", 1);
		Open("InApp");
		Do("wait 0.1");
		Assert.False(Shown("RemoveAdsButton"));
	}
}
