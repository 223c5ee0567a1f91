/*
 * Drives the main menu screen, with every public method a button or slider handler. Awake loads
 * the GameSettings and InAppSetting assets from Resources and seeds the volume sliders from
 * GameSettings. Start resets time scale, initialises ads and opens the drop-down menu after half a
 * second. The isPulled flag is shared between DropDownMenu and ShowPanel, so a panel switch first
 * retracts an open drop-down. After a one-second wait, the main and drop-down panels are hidden
 * and the target panel is shown. PlayLevel and EnterName use PlayerPrefs to choose between name
 * entry, the tutorial and the level scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GameStart : MonoBehaviour
{
    /// <summary>
    /// Awake overwrites this, so it refers to the most recently awakened instance.
    /// </summary>
    public static GameStart ins = null;
    [Separator("-- GUI Panels--")]
    public GameObject MainPanel;
    public GameObject DropDownPanel;
    public GameObject SettingPanel;
    public GameObject ExitPanel;
    public GameObject NamePanel;
    [Separator("-- GUI Elements --")]
    public GameObject DropDownButton;
    public Sprite PullDown;
    public Sprite PushUp;
    public Slider musicSlider;
    public Slider soundSlider;
    public InputField nameInput;

    private GameSettings settings;
    private InAppScriptable InApp;

    private bool isPulled;
    [Separator("-- Other --")]
    public string levelToLoad = "LevelSelection";

    void Awake()
    {
        // A missing asset or wrong type leaves these null, which is why the settings reads and
        // writes are guarded.
        settings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        InApp = Resources.Load("InAppSetting", typeof(InAppScriptable)) as InAppScriptable;

        if (settings != null)
        {
            musicSlider.value = settings.MusicVolume;
            soundSlider.value = settings.SFXVolume;
        }

        ins = this;
    }

    void Start()
    {
        // WaitForSeconds runs on scaled time, so without this reset the menu coroutines would
        // stall if time scale were left at 0.
        Time.timeScale = 1;
        ConsoliAds.Instance.initialize(true);
        // The first call flips isPulled from false to true, which plays the opening animation.
        Invoke("DropDownMenu", 0.5f);
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding it opens Exit once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }
    }

    public void PlaySound()
    {
        GlobalAudioPlayer.PlaySFX("ButtonStart");
    }

    public void PlayLevel()
    {
        PlaySound();
        if(!SIS.DBManager.isPurchased("no_ads"))
        {
           ConsoliAds.Instance.ShowInterstitial(0);
        }
       
        // GetString returns an empty string for a missing key, so a first run shows the name panel
        // instead of loading a scene.
        if(PlayerPrefs.GetString("Name") == string.Empty)
        {
            NamePanel.SetActive(true);
        }
        else
        {
            // GetInt returns 0 for a missing key, so 0 < 1 sends a new player to the tutorial.
            if (PlayerPrefs.GetInt("Tutorial") < 1)
            {
                SceneManager.LoadScene("Tutorial");
            }
            else
            {
                SceneManager.LoadScene(levelToLoad);
            }
        }
    }

    public void EnterName()
    {
        PlaySound();
        // Only a fully empty field is rejected; whitespace is saved as a name.
        if (nameInput.text == string.Empty)
        {
            return;
        }

        PlayerPrefs.SetString("Name", nameInput.text);
        if (PlayerPrefs.GetInt("Tutorial") < 1)
        {
            SceneManager.LoadScene("Tutorial");
        }
        else
        {
            SceneManager.LoadScene(levelToLoad);
        }
    }

    public void Rate()
    {
        PlaySound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.knight.arena.battle.online");
    }

    public void More()
    {
        PlaySound();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER");
    }

    public void MainScreen()
    {
        PlaySound();
        // The clicked button's parent is the panel that gets closed, so this needs a current
        // selection.
        StartCoroutine(DefaultPanel(EventSystem.current.currentSelectedGameObject.transform.parent.gameObject));
    }

    public void Exit()
    {
        PlaySound();
        StartCoroutine(ShowPanel(ExitPanel));
    }

    public void ExitYes()
    {
        PlaySound();
        Application.Quit();
    }

    public void SettingOpen()
    {
        PlaySound();
        StartCoroutine(ShowPanel(SettingPanel));
    }

    public void Arena1(string name)
    {
        PlaySound();
        // The parent of the clicked button is hidden at once, and the scene loads two seconds
        // later.
        EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.SetActive(false);
        StartCoroutine(ArenaLoad(name));
    }

    IEnumerator ArenaLoad(string sceneName)
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(sceneName);
    }

    public void DropDownMenu()
    {
        PlaySound();

        Animator animator = DropDownPanel.GetComponent<Animator>();
        // The flag is toggled before branching, so true means the menu is now open and its button
        // shows PushUp.
        isPulled = !isPulled;
        if (isPulled)
        {
            animator.Play("MainPanel");
            StartCoroutine(ChangeSprite(PushUp));
        }
        else
        {
            animator.Play("MainPanelR");
            StartCoroutine(ChangeSprite(PullDown));
        }
    }

    public void ChangeMusisVolume()
    {
        if (settings != null)
        {
            settings.MusicVolume = musicSlider.value;
        }
        GameObject MusicObj = GameObject.Find("Music");
        if (MusicObj)
        {
            AudioSource source = MusicObj.GetComponent<AudioSource>();
            AudioItem item = GlobalAudioPlayer.audioPlayer.AudioList[6];
            // The final volume scales the entry at index 6 by the slider, e.g. 0.8 × 0.5 gives
            // 0.4.
            source.volume = item.volume * musicSlider.value;
        }
    }

    public void ChangeSoundVolume()
    {
        if (settings != null)
        {
            settings.SFXVolume = soundSlider.value;
        }
    }

    IEnumerator ChangeSprite(Sprite sp)
    {
        // The button stays disabled for the one-second wait, so repeated clicks cannot overlap
        // toggles before the sprite changes.
        DropDownButton.GetComponent<Button>().interactable = false;
        yield return new WaitForSeconds(1);
        DropDownButton.GetComponent<Image>().sprite = sp;
        DropDownButton.GetComponent<Button>().interactable = true;
    }

    public IEnumerator ShowPanel(GameObject pnl)
    {
        if (isPulled)
        {
            DropDownPanel.GetComponent<Animator>().Play("MainPanelR");
            StartCoroutine(ChangeSprite(PullDown));
            // Clearing the flag here means the next DropDownMenu call opens the menu again.
            isPulled = !isPulled;
        }

        yield return new WaitForSeconds(1);
        DropDownPanel.SetActive(false);
        MainPanel.SetActive(false);

        pnl.SetActive(true);
    }

    public IEnumerator DefaultPanel(GameObject pnl)
    {
        pnl.SetActive(false);
        DropDownPanel.SetActive(true);
        MainPanel.SetActive(true);

        // The panels are already swapped before this wait, so the coroutine does nothing after it.
        yield return new WaitForSeconds(1);
    }
}
