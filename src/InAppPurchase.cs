/*
 * Runs the equipment shop: the player previews outfits, swords and shields on a character model,
 * buys locked items with coins, and the final choice is handed on through GlobalValue. Ownership
 * of each item is a PlayerPrefs int keyed by the item's name, read from the InAppScriptable asset.
 * swordIndex and shieldIndex track what is being previewed, while the selected fields change only
 * when an owned item is shown or bought. PlayLevel puts the owned choice back on the model before
 * InvokePlay stores it. Coins also come from rewarded video ads, whose completion event adds
 * VidoeWatchBonus.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using SIS;
using UnityEngine.EventSystems;
using firebase;

public class InAppPurchase : MonoBehaviour
{
    int isPurchased;
    /// <summary>
    /// Copy of GlobalValue.TotalCoins refreshed each Update; the buy checks compare against it, so
    /// a purchase's deduction shows here only from the next frame.
    /// </summary>
    int totalAmount;
    /// <summary>
    /// Last owned choices; these, not the preview indices, are what InvokePlay stores.
    /// </summary>
    int selectedOutfit;
    int selectedSword;
    int selectedShield;
    /// <summary>
    /// Index into Players, taken from the chosen outfit's playerId, so several outfits can share
    /// one model.
    /// </summary>
    int selectedplayer;
    int swordIndex;
    int shieldIndex;

    public GameObject[] Players;
    public GameObject[] swords;
    public GameObject[] shields;


    [Space(10)]
    [Header("GUI")]
    [Space(10)]

    public GameObject shieldStatsPanel;
    public GameObject swordStatsPanel;
    public Image imgDefenceRate;
    public Image imgDefenceRange;
    public Text txtSwordDamage;
    public GameObject watch_again;
    public GameObject pnlNotEnough;
    public GameObject btnBuySword;
    public GameObject btnBuyShield;
    public Text txtSwordPrice;
    public Text txtShieldPrice;
    public UnityEvent EventNotEnough;
    InAppScriptable InApp;
    public int VidoeWatchBonus = 500;
    SkinnedMeshRenderer outfitMeshRenderer;

    public enum ButtonStates { equip, equipped, buy };
    public enum ItemType { Outfit, Sword, Shield };

    void Start()
    {
        Time.timeScale = 1f;
        // The asset is loaded by name from a Resources folder; the `as` cast gives null if it is
        // missing or of another type, and every later lookup would then throw.
        InApp = Resources.Load("InAppSetting", typeof(InAppScriptable)) as InAppScriptable;
        watch_again.SetActive(false);

        // Marks the first sword and shield as owned, so a default is always selectable; rewriting
        // 1 on each Start changes nothing.
        PlayerPrefs.SetInt(InApp.swords[0].name, 1);
        PlayerPrefs.SetInt(InApp.shields[0].name, 1);

        // Subscribes on every Start; OnDestroy unsubscribes, so only the shop on screen is paid.
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;
        // Requests a rewarded video up front; slot 3 is used for every load and show in this
        // class.
        ConsoliAds.Instance.LoadRewarded(3);
    }

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
    }

    void Update()
    {
        totalAmount = GlobalValue.TotalCoins;

        // The adsPurchased flag limits the 5000-coin grant to the first frame on which the no_ads
        // purchase is seen; later frames just rewrite 1.
        if (DBManager.isPurchased("no_ads"))
        {
            if (PlayerPrefs.GetInt("adsPurchased") == 0)
            {
                GlobalValue.TotalCoins += 5000;
            }
            PlayerPrefs.SetInt("adsPurchased", 1);
        }

        //Setting Fill Values
        if (!shieldStatsPanel.activeInHierarchy)
        {
            return;
        }

        // Lerp with deltaTime*3 closes about 5% of the gap per frame at 60 fps. Rate is scaled by
        // 100 and range by 180, so a range of 90 fills half the bar.
        imgDefenceRate.fillAmount = Mathf.Lerp(imgDefenceRate.fillAmount, InApp.shields[shieldIndex].DefenceRate / 100f, Time.deltaTime * 3);
        imgDefenceRange.fillAmount = Mathf.Lerp(imgDefenceRange.fillAmount, InApp.shields[shieldIndex].DefenceRange / 180f, Time.deltaTime * 3);
    }

    /// <summary>
    /// The model is switched first because ChangeSword and ChangeShield read their arrays from the
    /// active player's InAppPlayer.
    /// </summary>
    public void ChangeOutfit(int outfitIndex)
    {
        PlaySound();
        selectedOutfit = outfitIndex;
        selectedplayer = InApp.outfits[selectedOutfit].playerId;

        for (int i = 0; i < Players.Length; i++)
        {
            Players[i].SetActive(false);
        }
        Players[selectedplayer].SetActive(true);
        // Renderer is taken from the model for the chosen outfit, since several outfits can share
        // one player model; only once it is active can GetComponentInChildren find it.
        outfitMeshRenderer = Players[selectedplayer].GetComponentInChildren<SkinnedMeshRenderer>();
        // Re-applies the current preview indices to the newly shown model; otherwise it would keep
        // whatever weapons it last had active.
        ChangeShield(shieldIndex);
        ChangeSword(swordIndex);
        outfitMeshRenderer.material = InApp.outfits[selectedOutfit].mat;
    }

    //Changing in Game Sword

    public void ChangeSword(int swordId)
    {
        PlaySound();
        // swordId must be valid both for this model's Swords array and for InApp.swords.
        GameObject[] inAppSwords = Players[selectedplayer].GetComponent<InAppPlayer>().Swords;
        for (int i = 0; i < inAppSwords.Length; i++)
        {
            inAppSwords[i].SetActive(false);
        }
        inAppSwords[swordId].SetActive(true);


        swordIndex = swordId;
        // Damage is shown even for unowned swords; CheckIfSwordPurchased then decides whether the
        // buy button appears.
        txtSwordDamage.text = InApp.swords[swordIndex].DamageAmount.ToString();
        CheckIfSwordPurchased();
    }

    //Changing in Game Shield


    public void ChangeShield(int shieldId)
    {
        PlaySound();
        GameObject[] inAppShields = Players[selectedplayer].GetComponent<InAppPlayer>().Shields;

        for (int i = 0; i < inAppShields.Length; i++)
        {
            inAppShields[i].SetActive(false);
        }

        inAppShields[shieldId].SetActive(true);
        shieldIndex = shieldId;
        CheckIfShieldPurchased();
    }


    /// <summary>
    /// A missing PlayerPrefs key reads as 0, so an item counts as owned only after PurchaseItem or
    /// Start has stored 1. Only owned items move selectedSword.
    /// </summary>
    void CheckIfSwordPurchased()
    {
        isPurchased = PlayerPrefs.GetInt(InApp.swords[swordIndex].name);
        if (isPurchased > 0)
        {
            btnBuySword.SetActive(false);
            selectedSword = swordIndex;
        }
        else
        {
            btnBuySword.SetActive(true);
            txtSwordPrice.text = InApp.swords[swordIndex].price.ToString();
        }
    }

    void CheckIfShieldPurchased()
    {
        isPurchased = PlayerPrefs.GetInt(InApp.shields[shieldIndex].name);
        if (isPurchased > 0)
        {
            btnBuyShield.SetActive(false);
            selectedShield = shieldIndex;
        }
        else
        {
            btnBuyShield.SetActive(true);
            txtShieldPrice.text = InApp.shields[shieldIndex].price.ToString();
        }
    }

    public void PlaySound()
    {
        GlobalAudioPlayer.PlaySFX("ButtonStart");
    }

    public void Home()
    {
        SceneManager.LoadScene(0);
    }

    //Purchase Input

    public void BuySword()
    {
        PlaySound();
        // Equal counts as enough: 500 coins buys a 500-coin item.
        if (totalAmount >= InApp.swords[swordIndex].price)
        {
            PurchaseItem(InApp.swords[swordIndex].name, InApp.swords[swordIndex].price);
            btnBuySword.SetActive(false);
            selectedSword = swordIndex;
        }
        else
        {
            ShowNotEnough();
        }
    }

    public void BuyShield()
    {
        PlaySound();
        if (totalAmount >= InApp.shields[shieldIndex].price)
        {
            PurchaseItem(InApp.shields[shieldIndex].name, InApp.shields[shieldIndex].price);
            btnBuyShield.SetActive(false);
            selectedShield = shieldIndex;
        }
        else
        {
            ShowNotEnough();
        }
    }

    //Purchase item from InApp object
    void PurchaseItem(string name, int price)
    {
        GlobalValue.TotalCoins -= price;
        PlayerPrefs.SetInt(name, 1);
     }

    void ShowNotEnough()
    {
        EventNotEnough.Invoke();
    }

    //WatchvideoFunction
    public void WatchVideo_Yes()
    {
        // Adds the bonus at once through ifVideoWatched, without showing an ad; Watchvideo_Cons is
        // the path that shows one.
        PlaySound();
        ifVideoWatched();
    }

    //To play level postion must be set
    public void PlayLevel()
    {
        PlaySound();

        // Re-equips the owned items when an unowned one is being previewed, so the model matches
        // what InvokePlay stores.
        if (shieldIndex != selectedShield || swordIndex != selectedSword)
        {
            ChangeShield(selectedShield);
            ChangeSword(selectedSword);
        }

        // Hides the pressed UI object; this needs something selected in the EventSystem, as when
        // the call comes from a button's onClick.
        EventSystem.current.currentSelectedGameObject.SetActive(false);
        // Invoke finds InvokePlay by its string name, so renaming that method silently stops this
        // call.
        Invoke("InvokePlay", 2);

    }

    public void InvokePlay()
    {
        GlobalValue.OutfitIndex = selectedOutfit;
        GlobalValue.SwordIndex = selectedSword;
        GlobalValue.ShieldIndex = selectedShield;
        // The int casts drop the fraction: a DefenceRate of 37.8 is stored as 37.
        GlobalValue.ShieldDefenceRate = (int)InApp.shields[selectedShield].DefenceRate;
        GlobalValue.ShieldDefenceRange = (int) InApp.shields[selectedShield].DefenceRange;

        print("Outfit: " + GlobalValue.OutfitIndex);
        print("Sword: " + GlobalValue.SwordIndex);
        print("Shield: " + GlobalValue.ShieldIndex);
    }

    public void HomeButton()
    {
        PlaySound();
        SceneManager.LoadScene("MainMenu");

    }

    public void Watchvideo_Cons()
    {
        ConsoliAds.Instance.LoadRewarded(3);
        // The reward is not granted here; it arrives through the onRewardedVideoCompleted event
        // subscribed in Start.
        ConsoliAds.Instance.ShowRewardedVideo(3);

    }

    public void onRewardedVideoCompleted()
    {
        Debug.Log("Sample: Event received : Rewarded Video Complete");
        GlobalValue.TotalCoins += VidoeWatchBonus;
        pnlNotEnough.SetActive(false);
        watch_again.SetActive(true);
        // Requests the next ad right away, so Watch Again has one ready.
        ConsoliAds.Instance.LoadRewarded(3);
        f_base.AnalyticsProgress(VidoeWatchBonus);
    }

    public void ifVideoWatched()
    {
        GlobalValue.TotalCoins += VidoeWatchBonus;
        pnlNotEnough.SetActive(false);

    }

    public void ifVideoNotWatched()
    {
        pnlNotEnough.SetActive(false);
    }
}
