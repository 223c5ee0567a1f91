/*
 * Drives the arena scenes through the GameTest helpers and checks the results. Each test usually
 * saves a level number under "<arena>LevelNo" in PlayerPrefs, opens the scene, and runs command
 * strings through Do: "wait" steps engine time, "click" presses a button by its object name, and
 * "call" sends a method and argument to a named object. The test then checks which objects are
 * shown, UI texts, saved prefs and the lines the stub engine printed.
 */
using Invector.vCharacterController.AI;
using Invector.vMelee;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class ArenaTests : GameTest
{
	/// <summary>
	/// Engine.Clone adds "(Clone)" to a copy's name, so the default picks the first spawned enemy.
	/// </summary>
	static v_AIController Enemy(string name = "Enemy1(Clone)") => Get<v_AIController>(name);

	/// <summary>
	/// Plays a level to its end: it waits out the fight info, clicks Ok, kills every active enemy
	/// at once, then waits as long as the level-up checks elsewhere wait.
	/// </summary>
	static void Win(string arena, int level)
	{
		PlayerPrefs.SetInt(arena + "LevelNo", level);
		Open(arena);
		Do("wait 1.1", "click Ok");
		// Only active objects tagged "Enemy" are returned, so the enemies must already be spawned
		// and released.
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			enemy.GetComponent<v_AIController>().TakeDamage(1000);
		// 3.6 s is the same delay after the last kill that the two-enemy test allows before
		// LevelUpCanvas is shown.
		Do("wait 3.6");
	}

	[Fact]
	public void ArenaStartsAtTheSavedLevelWithTheShopChoiceAndLevelOneEnemies()
	{
		PlayerPrefs.SetInt("Arena3LevelNo", 7);
		GlobalValue.OutfitIndex = 1;
		GlobalValue.SwordIndex = 2;
		GlobalValue.ShieldIndex = 3;
		GlobalValue.ShieldDefenceRate = 44;
		GlobalValue.ShieldDefenceRange = 96;
		Open("Arena3");
		Assert.True(Shown("Level 7") && Shown("Knight Sword 2") && Shown("Knight Shield 3"));
		Assert.False(Shown("Warrior") || Shown("Level 1"));
		Assert.Equal("Knight Gold", Get<SkinnedMeshRenderer>("Knight Body").material.name);
		Assert.Equal(44, Get<vMeleeWeapon>("Knight Left Hand").defenseRate);
		Assert.Equal(96, Get<vMeleeWeapon>("Knight Left Hand").defenseRange);
		Assert.Equal(100, Enemy().maxHealth);
		Assert.Equal(100, Enemy().maxStamina);
		Assert.Equal(1.2f, Enemy().staminaRecovery);
		Assert.Equal(1.5f, Enemy().firstAttackDelay);
	}

	[Fact]
	public void Arena2UsesTheHardHealthOfTheLevelAsset()
	{
		PlayerPrefs.SetInt("Arena2LevelNo", 2);
		Open("Arena2");
		Assert.Equal(180, Enemy().maxHealth);
		Assert.Equal(110, Enemy().maxStamina);
	}

	[Fact]
	public void FightInfoShowsTheLevelAndOkReleasesTheEnemies()
	{
		PlayerPrefs.SetInt("Arena1LevelNo", 6);
		Open("Arena1");
		Do("wait 1.1");
		Assert.Equal("# 6", TextOf("LevelNo"));
		Assert.Equal("2", TextOf("EnemyAmount"));
		Assert.Equal("6", TextOf("EnemyLevel"));
		Assert.True(Get<BlurOptimized>("Camera").enabled);
		Assert.False(Enemy("Enemy2(Clone)").agressiveAtFirstSight);
		Do("click Ok");
		// Ok closes the fight info and also switches the camera blur off.
		Assert.False(Shown("FightInfoCanvas") || Get<BlurOptimized>("Camera").enabled);
		Assert.True(Shown("Controls") && Shown("MainCanvas"));
		Assert.True(Enemy("Enemy2(Clone)").agressiveAtFirstSight && Enemy().agressiveAtFirstSight);
		Assert.False(Enemy().passiveToDamage);
	}

	[Fact]
	public void EveryFifthLevelIsABossFight()
	{
		PlayerPrefs.SetInt("Arena1LevelNo", 10);
		Open("Arena1");
		Do("wait 1.1");
		Assert.True(Get<Text>("BossFight").enabled);
		Assert.False(Shown("EnemyAmount") || Shown("EnemyLevel"));
	}

	[Fact]
	public void EmeraldEnemiesAreEnabledOnRelease()
	{
		Open("Arena1");
		GameObject prefab = new GameObject("Emerald");
		prefab.AddComponent<Emerald_AI>().enabled = false;
		Engine.Prefab(prefab);
		GameObject spawner = new GameObject("Emerald Spawner");
		// While the spawner is inactive, AddComponent sends no Awake or OnEnable, so _enemyPrefab
		// is set before the spawner first runs.
		spawner.SetActive(false);
		spawner.AddComponent<EnemySpawn>()._enemyPrefab = prefab;
		spawner.SetActive(true);
		spawner.GetComponent<EnemySpawn>().StartLevel();
		// Clone copies the public enabled field, so the clone starts disabled like the prefab;
		// true here means the spawner enabled it.
		Assert.True(Get<Emerald_AI>("Emerald(Clone)").enabled);
	}

	[Fact]
	public void LevelCompletesWhenItsEnemiesDieAndNextLevelReloadsTheScene()
	{
		Win("Arena1", 1);
		Assert.True(Shown("LevelUpCanvas"));
		Assert.InRange(GlobalValue.TotalCoins, 5, 10);
		Assert.Equal(GlobalValue.TotalCoins.ToString(), TextOf("Coins"));
		Assert.Equal("0", TextOf("SkillPoints"));
		Assert.Equal(1, Logged("Analytics: level_up level=1"));
		Do("click Rate", "click NextLevel");
		Assert.Equal(1, Logged("Open URL: https://play.google.com/store/apps/details?id=com.example.arenagame"));
		Assert.True(Shown("LoadingCanvas"));
		Assert.Equal(1, Logged("Ads: interstitial 1"));
		Do("wait 4.8");
		Assert.Equal(2, PlayerPrefs.GetInt("Arena1LevelNo"));
		Assert.True(Shown("Level 2"));
	}

	[Fact]
	public void LevelWithTwoEnemiesWaitsForBothAndGivesSkillPoints()
	{
		PlayerPrefs.SetInt("Arena1LevelNo", 3);
		Open("Arena1");
		// Enemy1 takes 1000 damage in total, but the level must not complete while Enemy2 is
		// alive, even after 4 s.
		Do("wait 1.1", "click Ok", "call Enemy1(Clone).TakeDamage 500", "call Enemy1(Clone).TakeDamage 500", "wait 4");
		Assert.False(Shown("LevelUpCanvas"));
		Do("call Enemy2(Clone).TakeDamage 500", "wait 3.6");
		Assert.True(Shown("LevelUpCanvas"));
		Assert.InRange(PlayerPrefs.GetInt("SkillPoints"), 1, 2);
		Assert.Equal(PlayerPrefs.GetInt("SkillPoints").ToString(), TextOf("SkillPoints"));
	}

	[Fact]
	public void FifthLevelShowsTheOfferOfAProductNotBoughtThenTheLevelUp()
	{
		// With no_ads recorded as bought, the offer shows the coin pack, and no interstitial may
		// be logged afterwards.
		DBManager.SetPurchase("no_ads", 1);
		Win("Arena1", 5);
		Assert.False(Shown("LevelUpCanvas"));
		Assert.Equal("A bag of 5000 coins", TextOf("OfferDescription"));
		Assert.Equal("$0.99", TextOf("OfferPrice"));
		Assert.Equal("Coin Pack Icon", Get<Image>("OfferIcon").sprite.name);
		Do("click CloseOffer", "wait 0.6");
		Assert.True(Shown("LevelUpCanvas"));
		Do("click NextLevel");
		Assert.Equal(0, Logged("Ads: interstitial"));
	}

	[Fact]
	public void LevelNumberWrapsAfter25AndUnlocksAttacks()
	{
		// Completing level 5 sets Atk4 to 1, level 10 sets Atk5, and level 15 sets Atk6. Level 25
		// goes back to 1 and unlocks nothing, so that case reads Atk6 and expects 0.
		foreach ((int level, string unlock) in new[] { (5, "Atk4"), (10, "Atk5"), (15, "Atk6"), (25, null) })
		{
			// Clearing the prefs is needed because the level-15 case leaves Atk6 at 1, which would
			// fail the level-25 check.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Arena1LevelNo", level);
			Open("Arena1");
			Do("call GamePlay.MarkLevelCompleted");
			Assert.Equal(level == 25 ? 1 : level + 1, PlayerPrefs.GetInt("Arena1LevelNo"));
			Assert.Equal(unlock == null ? 0 : 1, PlayerPrefs.GetInt(unlock ?? "Atk6"));
			Assert.True(Shown("Level " + PlayerPrefs.GetInt("Arena1LevelNo")));
			// Only finishing level 10 unlocks Arena2.
			Assert.Equal(level == 10 ? 1 : 0, PlayerPrefs.GetInt("Arena2"));
		}
	}

	[Fact]
	public void PlayerDeathFailsTheLevelAndRestartOrVillageLeave()
	{
		Open("Arena1");
		Do("wait 1.1", "click Ok", "call Knight.TakeDamage 500", "wait 2.1");
		Assert.True(Shown("FailedCanvas"));
		Assert.False(Shown("MainCanvas") || Shown("Controls"));
		Assert.Equal(1, Logged("Sound: LevelFail"));
		Do("click Restart");
		Assert.Equal(1, Logged("Ads: interstitial 2"));
		// Engine.Load prints "Scene: <name>" on each load, so a count of 2 shows that Restart
		// reloaded Arena1.
		Assert.Equal(2, Logged("Scene: Arena1"));
		Do("wait 1.1", "click Ok", "click Pause");
		Assert.True(Shown("PauseCanvas"));
		// Pause sets the time scale to 0.00099 rather than 0. Each engine step then adds 0.02 ×
		// 0.00099 ≈ 0.00002 s to Time.time, so waits made during the pause barely move time.
		Assert.Equal(0.00099f, Time.timeScale);
		Do("click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("MainCanvas") && Shown("Controls"));
		Do("click Pause", "click Village");
		Assert.Equal("MainMenu", Scene);
	}
}
