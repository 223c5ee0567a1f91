/*
 * Sets up the player from the shop's choices and drives three limited-use combo attacks. Start
 * turns on unlocked attacks in the animator, activates the chosen sword and shield, and copies the
 * shield's defence values onto its vMeleeWeapon. Each combo's remaining count lives in
 * GlobalValue. Pressing a combo's button plays its animator state, spends one use and locks that
 * button for five seconds. Animation events call FXEvent to spawn a particle and sound keyed by
 * id, and call TrailEmit and TrailStopEmit to toggle the sword trail.
 */
using Invector.vCharacterController.Old.vOldCharacter;
using Invector.vMelee;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RotaryHeart.Lib.SerializableDictionary;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null before then, and the last instance started overwrites it.
    /// </summary>
    public static PlayerController ins;

    [Separator("Weapons")]
    public GameObject[] swords;
    public GameObject[] shields;
    public GameObject swordTrail;

    Animator anim;

    /// <summary>
    /// Local copies of GlobalValue's combo counts, re-read after each spend; they gate input and
    /// fill the labels.
    /// </summary>
    int c1Atks;
    int c2Atks;
    int c3Atks;

    Text txtC1;
    Text txtC2;
    Text txtC3;

    [Separator("Combo Anim Data")]
    [SerializeField]
    AnimationFx animFx;

    [System.Serializable]
    public class Fx {
        public GameObject item;
        public string sfx;
    }
    /// <summary>
    /// Maps an animation event id to its Fx as a serializable dictionary, so it can be edited in
    /// the inspector.
    /// </summary>
    [System.Serializable]
    public class AnimationFx : SerializableDictionaryBase<int,Fx> { }
    // Start is called before the first frame update
    void Start()
    {
        ins = this;
        anim = GetComponent<Animator>();

        
        // Each unlock flag sets its own animator parameter.
        if(PlayerPrefs.GetInt("Atk4") > 0)
        {
            anim.SetBool("Atk4", true);
        }
        if (PlayerPrefs.GetInt("Atk5") > 0)
        {
            anim.SetBool("Atk5", true);
        }
        if (PlayerPrefs.GetInt("Atk6") > 0)
        {
            anim.SetBool("Atk6", true);
        }

        swords[GlobalValue.SwordIndex].SetActive(true);
        shields[GlobalValue.ShieldIndex].SetActive(true);

        // GetComponentInParent checks the shield object itself first, then its parents, for the
        // vMeleeWeapon.
        shields[GlobalValue.ShieldIndex].GetComponentInParent<vMeleeWeapon>().defenseRate = GlobalValue.ShieldDefenceRate;
        shields[GlobalValue.ShieldIndex].GetComponentInParent<vMeleeWeapon>().defenseRange = GlobalValue.ShieldDefenceRange;

        // On the first run this grants one use of each combo; the DefaultAttacks flag keeps later
        // runs from refilling them.
        if (PlayerPrefs.GetInt("DefaultAttacks") != 1)
        {
            GlobalValue.ComboAtk1 = 1;
            GlobalValue.ComboAtk2 = 1;
            GlobalValue.ComboAtk3 = 1;
            PlayerPrefs.SetInt("DefaultAttacks", 1);
        }

        // GamePlay.instance must already be set when this Start runs.
        txtC1 = GamePlay.instance.txtCombo1;
        txtC2 = GamePlay.instance.txtCombo2;
        txtC3 = GamePlay.instance.txtCombo3;
        
        GetAttacksPrefs();
    }

    public void Update()
    {
        txtC1.text = c1Atks.ToString();
        txtC2.text = c2Atks.ToString();
        txtC3.text = c3Atks.ToString();

        // The else-if chain plays at most one combo per frame, and C1 wins if several are pressed
        // at once. With a count of 1, one press plays it and later presses are ignored.
        if (CrossPlatformInputManager.GetButtonDown("C1") && c1Atks > 0)
        {
            anim.Play("C1");

            SetAttacksPrefs(1, 0, 0);           
            // The selected UI object is taken to be the pressed button; the coroutine re-enables
            // it after 5 seconds.
            StartCoroutine(iActiveAgain(EventSystem.current.currentSelectedGameObject.GetComponent<Button>()));
        }
        else if (CrossPlatformInputManager.GetButtonDown("C2") && c2Atks > 0)
        {
            anim.Play("C2");
            SetAttacksPrefs(0, 1, 0);
            StartCoroutine(iActiveAgain(EventSystem.current.currentSelectedGameObject.GetComponent<Button>()));
        }
        else if (CrossPlatformInputManager.GetButtonDown("C3") && c3Atks > 0)
        {
            anim.Play("C3");
            SetAttacksPrefs(0, 0, 1);
            StartCoroutine(iActiveAgain(EventSystem.current.currentSelectedGameObject.GetComponent<Button>()));
        }
    }

    public System.Collections.IEnumerator iActiveAgain(Button b)
    {
        b.interactable = false;
        yield return new WaitForSeconds(5);
        b.interactable = true;

    }

    void GetAttacksPrefs()
    {
        c1Atks = GlobalValue.ComboAtk1;
        c2Atks = GlobalValue.ComboAtk2;
        c3Atks = GlobalValue.ComboAtk3;
    }

    void SetAttacksPrefs(int p0, int p1, int p2)
    {
        GlobalValue.ComboAtk1 -= p0;
        GlobalValue.ComboAtk2 -= p1;
        GlobalValue.ComboAtk3 -= p2;

        // Re-reads the counts, so the locals and the labels follow the new GlobalValue counts.
        GetAttacksPrefs();
    }

    //Animation Event
    public void FXEvent(int id) {
        //---Particle----
        Instantiate(animFx[id].item, animFx[id].item.transform.position, animFx[id].item.transform.rotation).SetActive(true);

        //--SFX--
        if (animFx[id].sfx != string.Empty) {
            GlobalAudioPlayer.audioPlayer.playSFX(animFx[id].sfx);
        }
    }
    //Trail Enabled Animation
    public void TrailEmit() {
        swordTrail.SetActive(true);

    }

    public void TrailStopEmit() {
        swordTrail.SetActive(false);
    }
}
