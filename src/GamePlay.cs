/*
 * Runs one arena level: at Awake it reads the saved level number for this scene type, activates
 * that level's content and the chosen outfit's player, then at Start counts tagged enemies and
 * shows a fight info screen. Pressing Ok hides it and starts every EnemySpawn. Update watches the
 * static death counter and starts the level up sequence once all enemies are dead; NextLevel saves
 * the advanced level number and reloads the scene, which reads it again at Awake. Several static
 * fields survive scene reloads and are reset only where Start does so.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using SIS;

using UnityStandardAssets.ImageEffects;

public class GamePlay : MonoBehaviour
{
	public static GamePlay instance;
	/// <summary>
	/// Static, so it keeps its value across scene loads, but Awake overwrites it from PlayerPrefs
	/// each time.
	/// </summary>
	public static int levelNo = 1;
	public enum SceneType
	{
		Arena1,
		Arena2,
		Arena3,
		Arena4,
	}
	public SceneType _sceneType;
	public int lvl_no = 1;

	[Separator("Levels")]
	[Space]
	public bool SetPrefs = false;
	[System.Serializable]
	public class Levels
	{
		public string name;
		public GameObject item;
	}
	public Levels[] levels = new Levels[2];
	public int tutorialActive;

	bool isComplete;

	int _totalScore;
	int _totalEnemies;
	public static int _lvlScore;
	/// <summary>
	/// Incremented by the onDead listeners added in Start and reset there on every load.
	/// </summary>
	public static int _countEnemies;

	[Separator("Players")]
	[Space]
	public GameObject[] players;
	int playerId;

	[Separator("Canvases")]
	public GameObject cnvsMain;
	public GameObject cnvsLevelUp;
	public GameObject cnvsFailed;
	public GameObject cnvsPause;
	public GameObject cnvsFightInfo;
	public GameObject cnvsLoading;
	public GameObject cnvsOffer;

	public GameObject uiControls;

	[Separator("Text")]
	public Text txt_LvlUp;
	public Text txt_enemyAmount;
	public Text txt_enemyLevel;
	public Text txt_levelNo;
	public Text txt_bossFight;
	public Text txt_skillPoints;

	public Text txtCombo1;
	public Text txtCombo2;
	public Text txtCombo3;

	Transform Pos;
	GameObject[] _enemies;

	string Message;

	int outfitIndex;
	int swordIndex;
	int shieldIndex;

	InAppScriptable InApp;

	/// <summary>
	/// Advances once per Start, cycling 1, 2, 0, 1, 2, 0 across loads, as traced in Start.
	/// </summary>
	public static int chartboost;
	public static int ad;

	void Awake()
	{
		instance = this;
		PlayerPrefs.SetInt("Tutorial", tutorialActive);

		if (SetPrefs)
		{
			PlayerPrefs.SetInt(_sceneType.ToString() + "LevelNo", lvl_no);
		}
		// The key is the scene type name plus LevelNo, for example Arena1LevelNo, with 1 when
		// nothing is saved.
		levelNo = PlayerPrefs.GetInt(_sceneType.ToString() + "LevelNo", 1);
		print (_sceneType + " : Level " + levelNo);
		// The saved level must lie between 1 and levels.Length or this index throws.
		levels[levelNo - 1].item.SetActive(true);

		InApp = Resources.Load("InAppSetting", typeof(InAppScriptable)) as InAppScriptable;

		outfitIndex = GlobalValue.OutfitIndex;
		swordIndex = GlobalValue.SwordIndex;
		shieldIndex = GlobalValue.ShieldIndex;

		// The outfit's playerId selects which player object to enable, so it must be a valid index
		// into players.
		playerId = InApp.outfits[outfitIndex].playerId;

		players[playerId].SetActive(true);
		players[playerId].GetComponentInChildren<SkinnedMeshRenderer>().material = InApp.outfits[outfitIndex].mat;

		uiControls.SetActive(false);
	}

	void Start()
	{
		// From 0 it jumps to 1; from 1 it goes to 2; from 2 it reaches 3 and wraps to 0.
		if (chartboost == 0)
		{
			chartboost = 1;
		}
		else
		{
			chartboost++;
			if (chartboost == 3)
			{
				chartboost = 0;
			}
		}

		Time.timeScale = 1f;

		_totalScore = GlobalValue.TotalCoins;
		_countEnemies = _lvlScore = 0;

		// Only objects tagged Enemy that exist at Start are counted, and each must carry a
		// v_AIController or the listener line throws.
		_enemies = GameObject.FindGameObjectsWithTag("Enemy");
		_totalEnemies = _enemies.Length;
		// Each enemy's death is counted once towards completing the level.
		for (int i = 0; i < _enemies.Length; i++)
		{
			_enemies[i].GetComponent<Invector.vCharacterController.AI.v_AIController>().onDead.AddListener(() => _countEnemies++);
		}

		StartCoroutine(StartLevel(1f));
	}

	void Update()
	{
		// With no tagged enemies the total is 0, so the level completes on the first frame;
		// isComplete stops the sequence from starting twice.
		if (_countEnemies >= _totalEnemies && !isComplete)
		{
			print("Level complete");
			isComplete = true;
			StartCoroutine(ILevelUp());
		}
	}

	public IEnumerator StartLevel(float time)
	{
		// Waits a fixed second before showing the fight info screen.
		yield return new WaitForSeconds(1.0f);

		FightInfo();
	}

	public IEnumerator ILevelUp()
	{
		yield return new WaitForSeconds(1.5f);
		cnvsMain.SetActive(false);
		uiControls.SetActive(false);

		GlobalAudioPlayer.PlaySFX("LevelUp");

		yield return new WaitForSeconds(2f);

		Camera.main.GetComponent<BlurOptimized>().enabled = true;

		// Integer Random.Range excludes the upper bound, so 5 to 10 coins are added.
		_lvlScore += Random.Range(5, 11);
		GlobalValue.TotalCoins += _lvlScore;
		_totalScore = GlobalValue.TotalCoins;

		txt_LvlUp.text = _lvlScore.ToString();

		// On levels 3, 6, 9 and so on, 1 or 2 skill points are added to the stored total.
		if (levelNo % 3 == 0 && levelNo != 1)
		{
			int skillPoints = Random.Range(1, 3);
			PlayerPrefs.SetInt("SkillPoints", PlayerPrefs.GetInt("SkillPoints") + skillPoints);
			txt_skillPoints.text = skillPoints.ToString();
		}
		else
		{
			txt_skillPoints.text = 0.ToString();
		}

		// Levels 5, 10, 15 and so on show the offer canvas instead of the level up canvas.
		if (levelNo % 5 == 0 && levelNo != 1)
		{
			cnvsOffer.SetActive(true);
		}
		else
		{
			cnvsLevelUp.SetActive(true);
		}

		firebase.f_base.AnalyticsLevelUp();
	}

	public void LevelUp()
	{
		cnvsLevelUp.SetActive(true);
	}

	public void LevelFail()
	{
		StartCoroutine(ILevelFailed());
	}

	public IEnumerator ILevelFailed()
	{
		yield return new WaitForSeconds(0.5f);
		cnvsMain.SetActive(false);
		uiControls.SetActive(false);
		Camera.main.GetComponent<BlurOptimized>().enabled = true;

		GlobalAudioPlayer.PlaySFX("LevelFail");

		yield return new WaitForSeconds(1.5f);

		print("Level Fail");
		cnvsFailed.SetActive(true);
	}

	public void PlaySound()
	{
		GlobalAudioPlayer.PlaySFX("ButtonStart");
	}

	public void Pause()
	{
		PlaySound();
		// A near-zero time scale pauses most motion; Resume restores 1.
		Time.timeScale = 0.00099f;
		cnvsMain.SetActive(false);	
		uiControls.SetActive(false);
		Camera.main.GetComponent<BlurOptimized>().enabled = true;
		cnvsPause.SetActive(true);
	}

	public void Rate()
	{
		PlaySound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arenagame");
	}

	public void Resume()
	{
		PlaySound();
		Time.timeScale = 1f;
		cnvsPause.SetActive(false);
		Camera.main.GetComponent<BlurOptimized>().enabled = false;
		cnvsMain.SetActive(true);
		uiControls.SetActive(true);
	}

	public void Restart()
	{
		PlaySound();
		if (!DBManager.isPurchased("no_ads"))
		{
			ConsoliAds.Instance.ShowInterstitial(2);
		}
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void Village()
	{
		PlaySound();
		SceneManager.LoadScene("MainMenu");
	}

	public void NextLevel()
	{
		PlaySound();
		if (!DBManager.isPurchased("no_ads"))
		{
			ConsoliAds.Instance.ShowInterstitial(1);
		}

		PlaySound();
		cnvsLevelUp.SetActive(false);
		cnvsLoading.SetActive(true);

		// Delays the save and reload so the loading canvas stays visible first.
		Invoke("MarkLevelCompleted", 4.75f);
	}

	public void InvokeLevelUp()
	{
		Invoke("LevelUp", 0.5f);
	}

	void MarkLevelCompleted()
	{
		// Finishing level 25 gives 26, which wraps to 1.
		levelNo++;

		if(levelNo > 25)
		{
			levelNo = 1;
		}

		// The branches are exclusive: levels 16 to 25 set only Atk6, 11 to 15 set Atk5 and unlock
		// the next scene, 6 to 10 set Atk4.
		if (levelNo > 15)
		{
			PlayerPrefs.SetInt("Atk6", 1);
		}
		else if (levelNo > 10)
		{
			PlayerPrefs.SetInt("Atk5", 1);
			// Marks the scene at the next build index under its own name as unlocked. That scene is not
			// loaded, so its name comes from its path in the build settings.
			PlayerPrefs.SetInt(System.IO.Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(SceneManager.GetActiveScene().buildIndex + 1)), 1);
		}
		else if (levelNo > 5)
		{
			PlayerPrefs.SetInt("Atk4", 1);
		}

		PlayerPrefs.SetInt(_sceneType.ToString() + "LevelNo", levelNo);
		// Reloading the same scene makes Awake read the saved number and activate the next level's
		// content.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	void FightInfo()
	{
		txt_levelNo.text = "# " + levelNo;

		// Every fifth level is shown as a boss fight, and the enemy count and level are hidden.
		if (levelNo % 5 == 0)
		{
			txt_bossFight.enabled = true;
			txt_enemyAmount.gameObject.SetActive(false);
			txt_enemyLevel.gameObject.SetActive(false);
		}
		else
		{
			txt_enemyAmount.text = _totalEnemies.ToString();

			// Shows the first tagged enemy's preset level, so at least one enemy must exist.
			if (_enemies[0].GetComponent<EnemyLevel>())
			{
				txt_enemyLevel.text = _enemies[0].GetComponent<EnemyLevel>()._enemyLevel.Level.ToString();
			}
		}

		Camera.main.GetComponent<BlurOptimized>().enabled = true;
		cnvsFightInfo.SetActive(true);
	}

	public void Ok()
	{
		PlaySound();

		cnvsFightInfo.SetActive(false);
		Camera.main.GetComponent<BlurOptimized>().enabled = false;
		cnvsMain.SetActive(true);
		uiControls.SetActive(true);

		// Enemies are only made aggressive or enabled here, after the player dismisses the fight
		// info screen.
		EnemySpawn[] _enemyspawns = FindObjectsOfType(typeof(EnemySpawn)) as EnemySpawn[];
		for (int i = 0; i < _enemyspawns.Length; i++)
		{
			_enemyspawns[i].StartLevel();
		}
	}
}
