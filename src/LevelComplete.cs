/*
 * Runs the level-complete screen. Start reads the finished level's stars, XP and number from
 * TrainController.instance, scales that level's coin reward by the star count, and adds it to the
 * saved TotalMoney. It also keeps the best star count per level in the StarsSaved array, and
 * unlocks the next level when the finished one was the highest unlocked. It then animates the
 * earned stars and the buttons and hands ad timing to AdsManager. The other public methods are
 * button handlers that play a click, load scenes, start purchases through Purchaser or request
 * rewarded videos, and progress reaches other screens only through PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using GameAnalyticsSDK;

public class LevelComplete : MonoBehaviour
{

    /// <summary>
    /// Level numbers are 1-based, so every index into Money and StarsArray subtracts one: level 3
    /// uses slot 2. Start replaces this default with TrainController's value.
    /// </summary>
    int curLevel = 3;
    public GameObject[] Stars;
    int starsCollected;
    int XP;
    public Text XPText;
    public Text RewardText;
    public AudioSource btnclkz;
    public GameObject[] AllButtons;
    int LevelsUnlocked;
    /// <summary>
    /// Base rewards per level, set in the Inspector. Start overwrites the current level's entry
    /// with the scaled amount, so the reward text and AddCoins1 both see the scaled value.
    /// </summary>
    public int[] Money;
    /// <summary>
    /// Start replaces this with the saved StarsSaved array, so this initializer only matters before
    /// Start runs.
    /// </summary>
    public int[] StarsArray = new int[50];
    public GameObject FreeGift;

    public GameObject RatePanel;
    public GameObject RateChild;
    public GameObject RateBtn;
    public void mGames()
    {
        btnclkz.Play();
        Application.OpenURL("market://search?q=pub:Wellavik Games");
    }
    public void ShowAd()
    {

    }
    void Start()
    {
        // Inst is assigned here in Start, not at declaration, so readers of LevelComplete.Inst see
        // this instance only once Start has run.
        Inst = this;
        Invoke("ShowAd", .75f);
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
        starsCollected = TrainController.instance.LevelStars;
        XP = TrainController.instance.TotalXP;
        curLevel = TrainController.instance.CurLevel;
        Debug.Log("CL: " + curLevel + "UL: " + PlayerPrefs.GetInt("LevelsUnlocked"));
        // 3 or more stars keep the full reward, 2 give 75%, 1 gives 50% and 0 gives a third, with
        // the int cast truncating. For example, a base of 1000 yields 750 with 2 stars and 333
        // with 0 stars.
        if (starsCollected >= 3)
        {

            Money[curLevel - 1] = Money[curLevel - 1];
        }
        if (starsCollected == 2)
        {
            Money[curLevel - 1] = (int)(Money[curLevel - 1] * 0.75f);
        }
        if (starsCollected == 1)
        {
            Money[curLevel - 1] = (int)(Money[curLevel - 1] * 0.5f);
        }
        if (starsCollected == 0)
        {
            Money[curLevel - 1] = (int)((Money[curLevel - 1] * (1f / 3f)));
        }
        // Credits the scaled reward once, each time this screen starts.
        PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + Money[curLevel - 1]);


        // Needs StarsSaved to hold at least curLevel entries. LevelSelection's Awake saves a
        // 50-entry array when none exists.
        StarsArray = PlayerPrefsX.GetIntArray("StarsSaved");
        // Only a better result overwrites, so replaying a level with fewer stars keeps the earlier
        // record.
        if (StarsArray[curLevel - 1] < starsCollected)
        {
            StarsArray[curLevel - 1] = starsCollected;
        }
        PlayerPrefsX.SetIntArray("StarsSaved", StarsArray);
        // Unlocks only when the highest unlocked level is finished. With LevelsUnlocked 4,
        // finishing level 4 stores 5, while replaying level 2 changes nothing.
        if (curLevel == LevelsUnlocked)
        {
            Debug.Log("Increase Level");
            PlayerPrefs.SetInt("LevelsUnlocked", curLevel + 1);
        }

        // Stars appear over time through the coroutine, not all at once here.
        StartCoroutine(ShowStars(starsCollected));


        for (int i = 0; i < starsCollected; i++)
        {
        }

        XPText.text = ": " + XP.ToString();
        RewardText.text = ": " + Money[curLevel - 1].ToString();
        for (int i = 0; i < AllButtons.Length; i++)
        {
            // Each button starts at x scale 0.4 and springs back to its own scale over one second.
            iTween.ScaleFrom(AllButtons[i], iTween.Hash("x", .4f, "time", 1, "easetype", iTween.EaseType.easeOutElastic));
        }
        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay, 0);
        // Reports the level just played.
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Level", curLevel);
        
    }
    /// <summary>
    /// Waits half a second, then activates the stars one by one 0.3 s apart, each shrinking in from
    /// 1.5x width. With 3 stars the last appears at 1.1 s. Stars needs at least as many entries as
    /// the count passed in.
    /// </summary>
    IEnumerator ShowStars(int stars)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < stars; i++)
        {
            Stars[i].SetActive(true);
            iTween.ScaleFrom(Stars[i], iTween.Hash("x", 1.5f, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));
            yield return new WaitForSeconds(0.3f);
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

        }
    }
    public void NoAds()
    {
        Purchaser.Instance.BuyProductID(0);
    }
    public void unLockall()
    {
        Purchaser.Instance.BuyProductID(8);
    }
    public void AddCoins1()
    {
        // Adds the already scaled reward to TotalMoney again, on top of what Start credited.
        PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + Money[curLevel - 1]);
    }
    public void Freecoins()
    {

        AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
    }
    public void AddCoins()
    {
        AdsManager.Instance.ShowRewardedVideo(RewardType.DoubleReward);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelComplete:DoubleCoins");
    }
    public void CloseFreeGift()
    {
        btnclkz.Play();
        // A flat 500 coins, the same amount LevelSelection.ClaimFreeGift gives.
        PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + 500);
        FreeGift.SetActive(false);
    }
    public void GoHome()
    {
        btnclkz.Play();
        Application.LoadLevel("Menu");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelComplete:Home");
    }
    public void CloseRate()
    {
        btnclkz.Play();
        RatePanel.SetActive(false);
        // After the rate prompt, play continues to the same scene NextLevel normally loads.
        Application.LoadLevel("TrainSelection");
    }
    public void NextLevel()
    {
        btnclkz.Play();
        // LevelsUnlocked was read in Start before this level's unlock was saved. The prompt shows
        // only when that value is exactly 10 and the Rate key is absent. Setting the key first
        // means the prompt appears at most once per install.
        if (LevelsUnlocked == 10 && !PlayerPrefs.HasKey("Rate"))
        {
            PlayerPrefs.SetInt("Rate", 1);
            RatePanel.SetActive(true);
            iTween.ScaleFrom(RateBtn, iTween.Hash("x", .2f, "time", 1, "easetype", iTween.EaseType.easeOutElastic));
            iTween.PunchRotation(RateChild, iTween.Hash("z", 3, "time", 1.1f, "easetype", iTween.EaseType.easeInOutElastic));
        }
        else
        {
            Application.LoadLevel("TrainSelection");
        }
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelComplete:Next");
    }
    public void Rate()
    {
        btnclkz.Play();
        RatePanel.SetActive(false);
        // Hides the panel but stays in this scene.
        Application.OpenURL("market://details?id=com.galnovio.traindrivingfree");
    }
    #region purchase
    /// <summary>
    /// Purchaser receives only a product index. In this class, index 8 is shared by unLockall,
    /// UnLockalllevels and UE, and index 7 by UnlockAllTrains.
    /// </summary>
    public void UnLockalllevels()
    {
        Purchaser.Instance.BuyProductID(8);
        Debug.Log("UnlockAllLevels");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelComplete:UnlockEverything");
    }

    public void UE()
    {
        Purchaser.Instance.BuyProductID(8);
        Debug.Log("UE");
    }


    public void UnlockAllTrains()
    {
        Purchaser.Instance.BuyProductID(7);
        Debug.Log("UnLockAllTrains");
    }
    #endregion
    public void WatchVideo()
    {
        Debug.Log("WatchVideo");
    }
    public void Share()
    {
        Debug.Log("Share");
    }
    public static LevelComplete Inst;
}
