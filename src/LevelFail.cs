/*
 * Runs the level-failed screen. Start animates the buttons, sets time scale back to 1, picks two
 * messages by TrainController.instance.failType, schedules ads, and reports a failed progression
 * for the current level. Buttons return to the menu, retry the level through the Loading scene, or
 * start purchases and rewarded videos.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GameAnalyticsSDK;

public class LevelFail : MonoBehaviour
{
    public Text msg;
    public Text msg2;
    public string[] AllMsgs;
    public string[] msgs2;
    public GameObject[] AllButtons;
    public AudioSource clickz;
    public void ShowAd()
    {

    }
    void Start()
    {
        Invoke("ShowAd", .75f);
        for (int i = 0; i < AllButtons.Length; i++)
        {
            iTween.ScaleFrom(AllButtons[i], iTween.Hash("x", .4f, "time", 1, "easetype", iTween.EaseType.easeOutElastic));
        }
        // Time.timeScale is set back to 1 here, so later scenes start at normal speed whatever
        // gameplay left it at.
        Time.timeScale = 1;
        // failType, cast to int, indexes both arrays. AllMsgs and msgs2 therefore need one entry
        // per failType value, in the same order.
        msg.text = AllMsgs[(int)TrainController.instance.failType];
        msg2.text = msgs2[(int)TrainController.instance.failType];
        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelFail, AdsManager.Instance.levelFailAdDelay, 0);
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "Level", TrainController.instance.CurLevel);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape leads to TrainSelection, not to Menu as the Home button does.
            Application.LoadLevel("TrainSelection");
        }
    }

    public void GoHome()
    {
        clickz.Play();
        Application.LoadLevel("Menu");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelFail:Home");
    }
    public void Retry()
    {
        clickz.Play();
        // Builds the scene name from the level number, e.g. "Level5", and stores it in the static
        // Loading.LevelToGO. The Loading scene loads it once its bar fills.
        Loading.LevelToGO = "Level" + TrainController.instance.CurLevel;
        Application.LoadLevel("Loading");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelFail:Retry");
    }
    public void MoreGames()
    {

    }
    public void mGames()
    {
        clickz.Play();
        Application.OpenURL("market://search?q=pub:Wellavik Games");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelFail:MoreGames");
    }
    public void NoAds()
    {
        Purchaser.Instance.BuyProductID(0);
    }
    public void UnLockalllevels()
    {
        // Product indices here are 6 for levels, 7 for UE and 8 for UnlockAllTrains. They are
        // passed straight to Purchaser and differ from LevelComplete's.
        Purchaser.Instance.BuyProductID(6);
        Debug.Log("UnlockAllLevels");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelFail:UnlockAllLevels");
    }

    public void UE()
    {
        Purchaser.Instance.BuyProductID(7);
        Debug.Log("UE");
    }


    public void UnlockAllTrains()
    {
        Purchaser.Instance.BuyProductID(8);
        Debug.Log("UnLockAllTrains");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelFail:UnlockEverything");
    }

    public void Freecoins()
    {
        AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelFail:FreeCoins");
    }

}
