// The host's part: each scene built in code the way its scene file would hold it, with blank
// placeholder art and sounds by name, and registered in build order.
using System;
using System.Linq;
using System.Reflection;
using BeatEmUpTemplate;
using DG.Tweening;
using Invector.vCharacterController.AI;
using Invector.vCharacterController.Old.vOldCharacter;
using Invector.vMelee;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	/// <summary>
	/// Each pair is a scene name and the builder that fills it. Village and MainMenu get the same
	/// menu; only LevelSelection also adds the arena buttons.
	/// </summary>
	public static void Register() => Engine.SetScenes(
		("Loading", () => { Common(); Add<Loading>(Obj("Loading")); }),
		("Village", () => Menu(false)),
		("MainMenu", () => Menu(false)),
		("LevelSelection", () => Menu(true)),
		("Tutorial", Tutorial),
		("InApp", Shop),
		("Arena1", () => Arena(GamePlay.SceneType.Arena1)),
		("Arena2", () => Arena(GamePlay.SceneType.Arena2)),
		("Arena3", () => Arena(GamePlay.SceneType.Arena3)),
		("Arena4", () => Arena(GamePlay.SceneType.Arena4)));

	/// <summary>
	/// Components listed in types are added when the object is created. A null parent makes a root.
	/// An object made inactive still has active children, which stay hidden under it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.SetParent(parent ? parent.transform : null);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
	/// <summary>
	/// The asset carries nothing but its name; for example, Asset&lt;AudioClip&gt;("Music 1")
	/// prints as that name wherever it is shown.
	/// </summary>
	static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	static Text Label(string name, GameObject parent, string text = "")
	{
		Text label = Add<Text>(Obj(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>
	/// The RectTransform is given at creation and an Image is added before the Button. A null
	/// onClick leaves the button without a listener, as for PostProcessing, whose behaviour comes
	/// from another component.
	/// </summary>
	static GameObject Button(string name, GameObject parent, UnityAction onClick, bool active = true)
	{
		GameObject g = Obj(name, parent, active, typeof(RectTransform));
		Add<Image>(g);
		Button button = Add<Button>(g);
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return g;
	}

	/// <summary>
	/// Each sound has two clips, "&lt;name&gt; 1" and "&lt;name&gt; 2", and AudioPlayer picks one
	/// at random. Spacing becomes MinTimeBetweenCall. Sound("Hit", 0.8f, 0.5f), for example, has
	/// volume 0.8, and a repeat within 0.5 seconds is skipped.
	/// </summary>
	static AudioItem Sound(string name, float volume = 1f, float spacing = 0f, bool loop = false)
		=> new AudioItem { name = name, clip = new[] { Asset<AudioClip>(name + " 1"), Asset<AudioClip>(name + " 2") }, volume = volume, MinTimeBetweenCall = spacing, loop = loop };

	// Every scene has the audio player (the music at AudioList[6]), the music source and a camera.
	static GameObject Common()
	{
		Add<AudioPlayer>(Obj("AudioPlayer")).AudioList = new[] { Sound("ButtonStart", 1f, 0.05f), Sound("LevelUp"), Sound("LevelFail"),
			Sound("Hit", 0.8f, 0.5f), Sound("Swoosh"), Sound("Fire", 0.5f, 0f, true), Sound("Music", 0.8f, 0f, true) };
		AudioSource music = Add<AudioSource>(Obj("Music"));
		music.clip = Asset<AudioClip>("Music 1");
		music.loop = true;
		// 0.8 * 0.7 gives 0.56.
		music.volume = 0.8f * 0.7f;
		GameObject camera = Obj("Camera");
		// Camera.main picks the camera by this tag.
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		// The camera is returned so Arena can add blur, follow and shake to it.
		return camera;
	}

	static void Menu(bool arenas)
	{
		Common();
		GameObject canvas = Obj("Canvas");
		GameStart start = Add<GameStart>(canvas);
		start.MainPanel = Obj("MainPanel", canvas);
		Button("Play", start.MainPanel, start.PlayLevel);
		start.DropDownButton = Button("DropDownButton", start.MainPanel, start.DropDownMenu);
		// The assignment is chained, so the button shows the same sprite that PullDown holds.
		start.DropDownButton.GetComponent<Image>().sprite = start.PullDown = Asset<Sprite>("Pull Down");
		start.PushUp = Asset<Sprite>("Push Up");
		start.DropDownPanel = Obj("DropDownPanel", canvas);
		Add<Animator>(start.DropDownPanel);
		Button("Settings", start.DropDownPanel, start.SettingOpen);
		Button("Rate", start.DropDownPanel, start.Rate);
		Button("More", start.DropDownPanel, start.More);
		Button("Exit", start.DropDownPanel, start.Exit);
		// The settings, exit and name panels start hidden.
		start.SettingPanel = Obj("SettingPanel", canvas, false);
		start.musicSlider = Add<Slider>(Obj("MusicSlider", start.SettingPanel));
		start.musicSlider.onValueChanged.AddListener(start.ChangeMusisVolume);
		start.soundSlider = Add<Slider>(Obj("SoundSlider", start.SettingPanel));
		start.soundSlider.onValueChanged.AddListener(start.ChangeSoundVolume);
		Button("SettingsBack", start.SettingPanel, start.MainScreen);
		start.ExitPanel = Obj("ExitPanel", canvas, false);
		Button("ExitYes", start.ExitPanel, start.ExitYes);
		Button("ExitNo", start.ExitPanel, start.MainScreen);
		start.NamePanel = Obj("NamePanel", canvas, false);
		start.nameInput = Add<InputField>(Obj("NameInput", start.NamePanel));
		Button("EnterName", start.NamePanel, start.EnterName);
		if (arenas)
		{
			GameObject panel = Obj("ArenaPanel", canvas);
			foreach (string arena in new[] { "Arena1", "Arena2", "Arena3", "Arena4" })
				Button(arena, panel, () => start.Arena1(arena));
		}
	}

	static void Tutorial()
	{
		Common();
		GameObject canvas = Obj("Canvas");
		TutorialManager manager = Add<TutorialManager>(canvas);
		manager.startDelay = 1f;
		manager.btnNext = Button("Next", canvas, manager.Next, false);
		manager.overLay = Obj("Overlay", canvas, false);
		manager.Mask = Obj("Mask", canvas, true, typeof(RectTransform), typeof(ToJ.Mask), typeof(DOTweenAnimation));
		manager.pnlIns = Obj("Instructions", canvas, false);
		manager.txtIns = Label("InstructionText", manager.pnlIns);
		GameObject joystick = Obj("Joystick", canvas, false, typeof(RectTransform));
		// Clicking calls TutorialActionStarted(1) first, then Attacks(1). The button starts
		// hidden.
		GameObject attack = Button("AttackButton", canvas, () => { manager.TutorialActionStarted(1); manager.Attacks(1); }, false);
		RectTransform rect = attack.GetComponent<RectTransform>();
		// Both anchors sit on one point, 90% across and 15% up the parent, so the button is pinned
		// there, centred on its pivot.
		rect.anchorMin = rect.anchorMax = new Vector2(0.9f, 0.15f);
		rect.pivot = new Vector2(0.5f, 0.5f);
		// Three steps. The first points at the joystick with a next button and a 3-second
		// instruction delay. The second points at the attack button, with a hand child and the
		// mask. The third has a hidden training dummy and a finish button.
		manager.tutorial = new[]
		{
			new TutorialManager.Tutorial { UiElement = joystick, nxtBtn = true, insDelay = 3f,
				instructions = new[] { "Welcome to the arena, knight!", "Move with the joystick." } },
			new TutorialManager.Tutorial { UiElement = attack, animatedHand = Obj("Hand", attack), hasMask = true,
				instructions = new[] { "Tap attack three times." } },
			new TutorialManager.Tutorial { itemToInteract = Obj("TrainingDummy", null, false), finishBtn = true,
				instructions = new[] { "Well done! Now pick your gear." } },
		};
	}

	/// <summary>
	/// Ten hidden objects, "&lt;name&gt; 0" to "&lt;name&gt; 9".
	/// </summary>
	static GameObject[] Items(string name, GameObject parent) => Enumerable.Range(0, 10).Select(i => Obj(name + " " + i, parent, false)).ToArray();

	static void Shop()
	{
		Common();
		GameObject canvas = Obj("Canvas");
		InAppPurchase shop = Add<InAppPurchase>(canvas);
		shop.Players = new[] { "Knight", "Warrior" }.Select(name =>
		{
			// Only the Knight model starts shown.
			GameObject model = Obj(name, null, name == "Knight");
			Add<SkinnedMeshRenderer>(Obj(name + " Body", model));
			InAppPlayer player = Add<InAppPlayer>(model);
			player.Swords = Items(name + " Sword", model);
			player.Shields = Items(name + " Shield", model);
			// Item 0 of each list is the one worn at start.
			player.Swords[0].SetActive(true);
			player.Shields[0].SetActive(true);
			return model;
		}).ToArray();
		for (int i = 0; i < 10; i++)
		{
			// A for loop has one variable for all passes, so without this copy every lambda would
			// see its final value, 10.
			int item = i;
			if (i < 3)
				Button("Outfit" + i, canvas, () => shop.ChangeOutfit(item));
			Button("Sword" + i, canvas, () => shop.ChangeSword(item));
			Button("Shield" + i, canvas, () => shop.ChangeShield(item));
		}
		shop.swordStatsPanel = Obj("SwordStats", canvas);
		shop.txtSwordDamage = Label("SwordDamage", shop.swordStatsPanel, "10");
		// The buy buttons start hidden, and the price labels are their children, so they show only
		// with them.
		shop.btnBuySword = Button("BuySword", shop.swordStatsPanel, shop.BuySword, false);
		shop.txtSwordPrice = Label("SwordPrice", shop.btnBuySword);
		shop.shieldStatsPanel = Obj("ShieldStats", canvas);
		shop.imgDefenceRate = Add<Image>(Obj("DefenceRate", shop.shieldStatsPanel));
		shop.imgDefenceRange = Add<Image>(Obj("DefenceRange", shop.shieldStatsPanel));
		shop.btnBuyShield = Button("BuyShield", shop.shieldStatsPanel, shop.BuyShield, false);
		shop.txtShieldPrice = Label("ShieldPrice", shop.btnBuyShield);
		shop.pnlNotEnough = Obj("NotEnoughCoins", canvas, false);
		Button("WatchVideo", shop.pnlNotEnough, shop.Watchvideo_Cons);
		Button("WatchVideoYes", shop.pnlNotEnough, shop.WatchVideo_Yes);
		Button("NoThanks", shop.pnlNotEnough, shop.ifVideoNotWatched);
		shop.EventNotEnough = new UnityEvent();
		shop.EventNotEnough.AddListener(() => shop.pnlNotEnough.SetActive(true));
		shop.watch_again = Button("WatchAgain", canvas, shop.Watchvideo_Cons);
		Button("PlayButton", canvas, shop.PlayLevel);
		Button("HomeButton", canvas, shop.HomeButton);
		Button("Home", canvas, shop.Home);

		RemoveAdsScript removeAds = Add<RemoveAdsScript>(Obj("RemoveAds", canvas));
		// "no_ads" is also the first product of the arena's offer.
		removeAds.Product_id = "no_ads";
		removeAds.btnRemoveAds = Button("RemoveAdsButton", canvas, removeAds.openPurchase);
		removeAds.pnlRemoveAds = Obj("RemoveAdsPanel", canvas, false);
		removeAds.imgIcon = Add<Image>(Obj("AdsIcon", removeAds.pnlRemoveAds));
		removeAds.txtPrice = Label("AdsPrice", removeAds.pnlRemoveAds);
		Button("BuyNow", removeAds.pnlRemoveAds, removeAds.PuchaseNow);
		removeAds.pnlPurchaseResult = Obj("PurchaseResult", canvas, false);
		removeAds.txtConfirmation = Label("Confirmation", removeAds.pnlPurchaseResult);
		Button("CloseResult", removeAds.pnlPurchaseResult, () => removeAds.pnlPurchaseResult.SetActive(false));
	}

	static void Arena(GamePlay.SceneType sceneType)
	{
		GameObject camera = Common();
		// The blur is added switched off; the PostProcessing button's TogglePostProcessing lists
		// it below.
		Add<BlurOptimized>(camera).enabled = false;
		SmoothFollow follow = Add<SmoothFollow>(camera);
		Add<CameraShake>(Obj("Lens", camera));

		GamePlay play = Add<GamePlay>(Obj("GamePlay"));
		play._sceneType = sceneType;
		play.tutorialActive = 1;
		// Levels 1 to 25, each built by Level.
		play.levels = Enumerable.Range(1, 25).Select(Level).ToArray();
		play.players = new[] { Player("Knight", play), Player("Warrior", play) };
		// The camera follows the Knight, players[0].
		follow.target = play.players[0].transform;

		play.cnvsMain = Obj("MainCanvas");
		Button("Pause", play.cnvsMain, play.Pause);
		HUDController hud = Add<HUDController>(Obj("HUD", play.cnvsMain));
		hud.healthSlider = Add<Image>(Obj("HealthBar", hud.gameObject));
		hud.staminaSlider = Add<Image>(Obj("StaminaBar", hud.gameObject));
		Add<TogglePostProcessing>(Button("PostProcessing", play.cnvsMain, null)).components = new MonoBehaviour[] { camera.GetComponent<BlurOptimized>() };

		play.uiControls = Obj("Controls");
		Add<UIButton>(Obj("Attack", play.uiControls));
		// Buttons C1 to C3 each press the virtual button of their own name through
		// CrossPlatformInputManager, which hands the press to Engine.Press. Each count label, such
		// as "C1Count", is made as a child of its button.
		Text[] combos = new[] { "C1", "C2", "C3" }.Select(c => Label(c + "Count", Button(c, play.uiControls, () => CrossPlatformInputManager.SetButtonDown(c)))).ToArray();
		play.txtCombo1 = combos[0];
		play.txtCombo2 = combos[1];
		play.txtCombo3 = combos[2];

		// The fight-info canvas and every canvas after it start hidden; only the main canvas and
		// controls show.
		play.cnvsFightInfo = Obj("FightInfoCanvas", null, false);
		play.txt_levelNo = Label("LevelNo", play.cnvsFightInfo);
		play.txt_enemyAmount = Label("EnemyAmount", play.cnvsFightInfo);
		play.txt_enemyLevel = Label("EnemyLevel", play.cnvsFightInfo);
		play.txt_bossFight = Label("BossFight", play.cnvsFightInfo, "Boss Fight!");
		play.txt_bossFight.enabled = false;
		Button("Ok", play.cnvsFightInfo, play.Ok);
		play.cnvsLevelUp = Obj("LevelUpCanvas", null, false);
		play.txt_LvlUp = Label("Coins", play.cnvsLevelUp);
		play.txt_skillPoints = Label("SkillPoints", play.cnvsLevelUp);
		Button("NextLevel", play.cnvsLevelUp, play.NextLevel);
		Button("Rate", play.cnvsLevelUp, play.Rate);
		play.cnvsFailed = Obj("FailedCanvas", null, false);
		play.cnvsPause = Obj("PauseCanvas", null, false);
		Button("Resume", play.cnvsPause, play.Resume);
		// Failed and pause canvases both get Restart and Village buttons.
		foreach (GameObject canvas in new[] { play.cnvsFailed, play.cnvsPause })
		{
			Button("Restart", canvas, play.Restart);
			Button("Village", canvas, play.Village);
		}
		play.cnvsLoading = Obj("LoadingCanvas", null, false);
		Label("LoadingText", play.cnvsLoading, "Loading...");
		play.cnvsOffer = Obj("OfferCanvas", null, false);
		MyOfferScript offer = Add<MyOfferScript>(play.cnvsOffer);
		offer.productId = new[] { "no_ads", "coin_pack1" };
		offer.DescriptionField = Label("OfferDescription", play.cnvsOffer);
		offer.PriceField = Label("OfferPrice", play.cnvsOffer);
		offer.IconField = Add<Image>(Obj("OfferIcon", play.cnvsOffer));
		// The offer is hidden before InvokeLevelUp runs.
		Button("CloseOffer", play.cnvsOffer, () => { play.cnvsOffer.SetActive(false); play.InvokeLevelUp(); });

		Add<KillBox>(Obj("KillBox")).RestartOnPlayerKill = true;
		Add<UIManager>(Obj("UIManager"));
		GameObject fader = Obj("Fader");
		// The fader's image is an Image on the fader object itself.
		Add<UIFader>(fader).img = Add<Image>(fader);
		GameObject hint = Obj("ArenaHint", null, false);
		TriggerEvents trigger = Add<TriggerEvents>(Obj("Checkpoint"));
		trigger.ShowEvent = new UnityEvent();
		trigger.ShowEvent.AddListener(() => hint.SetActive(true));
		RandomMaterial crowd = Add<RandomMaterial>(Obj("Crowd"));
		Add<SkinnedMeshRenderer>(Obj("Crowd Body", crowd.gameObject));
		crowd.mats = new[] { Asset<Material>("Crowd Red"), Asset<Material>("Crowd Blue"), Asset<Material>("Crowd Green") };
		// "Fire" matches the looping AudioList entry, so AudioPlayer plays it on a new object
		// rather than as a one-shot.
		Add<PlaySFXOnStart>(Obj("Torch")).sfx = "Fire";
	}

	// Every 5th level is a boss; every 3rd has two enemies. Odd levels leave the level asset unset.
	static GamePlay.Levels Level(int number)
	{
		// The level holder starts hidden; its spawners are its children.
		GameObject level = Obj("Level " + number, null, false);
		// Two enemies when the number divides by 3 but not by 5, else one: level 6 gets two, level
		// 15 one, level 5 one.
		for (int i = 1; i <= (number % 3 == 0 && number % 5 != 0 ? 2 : 1); i++)
		{
			// On every fifth level the single enemy is named "Boss".
			GameObject enemy = Obj(number % 5 == 0 ? "Boss" : "Enemy" + i);
			enemy.tag = "Enemy";
			Add<v_AIController>(enemy);
			Add<Collider>(enemy);
			Add<Animator>(enemy);
			// Data is left null only on odd levels that are not multiples of 5, so levels 5, 15
			// and 25 still get it. Level 4 gets health 160, hard 240, stamina 120 and a block
			// chance of 0.08. Level 15 gets 380, 570, 175 and 0.3.
			Add<EnemyLevel>(enemy)._enemyLevel = number % 2 == 1 && number % 5 != 0 ? null : new Enemy { name = "Level " + number, Level = number,
				maxHealth = 80 + 20 * number, maxHealthHard = 120 + 30 * number, maxStamina = 100 + 5 * number, chanceToBlockAttack = 0.02f * number };
			Engine.Prefab(enemy);
			GameObject spawner = Obj("Spawner " + i, level);
			// Spawner 1 sits at x 2 and Spawner 2 at x 4, both 6 ahead of the level's origin.
			spawner.transform.localPosition = new Vector3(2 * i, 0, 6);
			Add<EnemySpawn>(spawner)._enemyPrefab = enemy;
		}
		return new GamePlay.Levels { name = "Level " + number, item = level };
	}

	static GameObject Player(string name, GamePlay play)
	{
		// Both players start hidden.
		GameObject player = Obj(name, null, false);
		player.tag = "Player";
		// Raised when the character's health runs out, which ends the level as failed.
		Add<vThirdPersonController>(player).onDead.AddListener(play.LevelFail);
		Add<Animator>(player);
		Add<Collider>(player);
		Add<SkinnedMeshRenderer>(Obj(name + " Body", player));
		HitSounds hits = Add<HitSounds>(player);
		hits.RPunch = Asset<AudioClip>("Right Punch");
		hits.LPunch = Asset<AudioClip>("Left Punch");
		hits.RKick = Asset<AudioClip>("Kick");
		PlayerController controller = Add<PlayerController>(player);
		GameObject rightHand = Obj(name + " Right Hand", player);
		controller.swords = Items(name + " Sword", rightHand);
		GameObject leftHand = Obj(name + " Left Hand", player);
		Add<vMeleeWeapon>(leftHand);
		controller.shields = Items(name + " Shield", leftHand);
		controller.swordTrail = Obj(name + " Sword Trail", rightHand, false);
		Add<Trails>(player).trail = Add<Trail>(controller.swordTrail);
		MultiTrails trails = Add<MultiTrails>(player);
		// This finds the Trail added just above only because SmokeTrail, itself a Trail, is added
		// after it. Swapping the order could hand back the smoke trail instead.
		trails.trail = controller.swordTrail.GetComponent<Trail>();
		trails.smokeTrail = Add<SmokeTrail>(controller.swordTrail);
		// Entries are keyed 1 and 2; entry 2 has an empty sound name.
		PlayerController.AnimationFx fx = new PlayerController.AnimationFx
		{
			[1] = new PlayerController.Fx { item = Effect("Slash FX"), sfx = "Swoosh" },
			[2] = new PlayerController.Fx { item = Effect("Dust FX"), sfx = "" },
		};
		// animFx is private, so it is set by reflection. If the field were renamed, GetField would
		// give null and SetValue would throw.
		typeof(PlayerController).GetField("animFx", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, fx);
		return player;
	}

	static GameObject Effect(string name)
	{
		// Effects start hidden and carry a TimeToLive.
		GameObject effect = Obj(name, null, false);
		Add<TimeToLive>(effect);
		Engine.Prefab(effect);
		return effect;
	}
}
