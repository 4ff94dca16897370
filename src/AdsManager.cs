/*
 * Shows a "video" ad whenever a page is reached, either at once or after a coroutine delay, and
 * shows "rewardedVideo" ads whose result callback pays out. Awake publishes the instance and keeps
 * it across scene loads. Only a Finished result pays: Coins adds 500 to the TotalMoney pref, and
 * DoubleReward goes to LevelComplete.Inst.AddCoins1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public enum ReachedPage
{
    Menu,
    LevelComplete,
    LevelFail
}

public enum RewardType
{
    Coins,
    DoubleReward
}

/// <summary>
/// Shows an interstitial when a page is reached, and pays for rewarded videos watched to the end.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public float levelCompleteAdDelay = 1;
    public float levelFailAdDelay = 1;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void SetStatus(ReachedPage page, int index)
    {
        Debug.Log("Reached page: " + page);
        Advertisement.Show("video");
    }
    public void SetStatusWithDelay(ReachedPage page, float delay, int index)
    {
        StartCoroutine(StatusAfter(page, delay, index));
    }
    IEnumerator StatusAfter(ReachedPage page, float delay, int index)
    {
        yield return new WaitForSeconds(delay);
        SetStatus(page, index);
    }
    public void ShowRewardedVideo(RewardType type)
    {
        ShowOptions options = new ShowOptions();
        // The reward is granted when the ad service reports its result, not when Show returns.
        options.resultCallback = result =>
        {
            if (result != ShowResult.Finished)
            {
                return;
            }
            if (type == RewardType.Coins)
            {
                PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + 500);
            }
            else
            {
                LevelComplete.Inst.AddCoins1();
            }
        };
        Advertisement.Show("rewardedVideo", options);
    }
}
