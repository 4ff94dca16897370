/*
 * Runs the main menu. Start makes sure the first background music source plays and keeps the
 * screen awake. It schedules the intro with delays: title at 2 s, menu buttons sliding in from 2.5
 * s, mini buttons growing after 3 s, and the flare moving to the title at 10 s. Button handlers
 * switch between menu, settings and store by toggling TitleCam, AllButns and the panels, start
 * purchases, or fade and load TrainSelection.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;
public class Menu : MonoBehaviour
{

    public GameObject SettingsPanel;
    public GameObject StorePanel;

    public Transform[] MenuButtons;
    public Transform[] miniButtons;
    public GameObject TitleSetup;
    public Transform Title;
    public Transform FlarePos;
    public GameObject TitleCam;
    public GameObject ExitPage;
    private Vector3 ExitPagePos;
    public GameObject AllButns;
    public AudioSource clickz;
    public AudioSource PlayBtnSound;

    public Image GPlusBtn;
    public Sprite[] GplusSprites;
    public GameObject Gsignin;
    public GameObject Gsignout;
    public void GPlusSignIn()
    {
    }

    public void GPlusSignOut()
    {
        Invoke("waitAndCheckImage", 1f);
    }

    bool tweenDone;
    void OnEnable()
    {

    }
    void HandleauthenticationFailedEvent(string obj)
    {
        Debug.Log("Authentication failed :: " + obj);
    }


    void OnDisable()
    {
    }
    public void CheckGoogleSignin()
    {
        
    }
    void HandleauthenticationSucceededEvent(string obj)
    {
        CheckGoogleSignin();
    }
    void waitAndCheckImage()
    {
    }

    void Start()
    {
        if (BGSoundManager.instance)
        {
            // If source 0 is already playing, nothing changes and source 1 is left as it is.
            if (!BGSoundManager.instance.Sources[0].isPlaying)
            {
                BGSoundManager.instance.Sources[0].Play();
                BGSoundManager.instance.Sources[1].Stop();
            }
        }
        if (!PlayerPrefs.HasKey("CheckGplusForFirst"))
        {
            PlayerPrefs.SetInt("CheckGplusForFirst", 1);
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Invoke("ShowTitle", 2f);
        for (int i = 0; i < MenuButtons.Length; i++)
        {
            // Buttons start 8 units right. DelayedMove later subtracts 8 from their current x, so
            // the two offsets must match.
            MenuButtons[i].position = new Vector3(MenuButtons[i].position.x + 8, MenuButtons[i].position.y, MenuButtons[i].position.z);
        }
        for (int i = 0; i < miniButtons.Length; i++)
        {
            Debug.Log("Scale");
            // Mini buttons start at zero scale and grow to full size over 1 s, after a 3 s delay.
            miniButtons[i].localScale = new Vector3(0, 0, 0);
            iTween.ScaleTo(miniButtons[i].gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1, "delay", 3f));
        }
        Invoke("DelayedMove", 2.5f);
        SceneFader.instance.FadeIn(true);
        Invoke("moveFlare", 10);
        AdsManager.Instance.SetStatus(ReachedPage.Menu, 0);
    }
    public void Achievment()
    {
        clickz.Play();
    }
    public void mGames()
    {
        clickz.Play();
        Application.OpenURL("market://search?q=pub:Wellavik Games");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Menu:MoreGames");
    }
    public void LeaderBoard()
    {
        clickz.Play();
    }

    void ShowTitle()
    {
        // Escape handling in Update is enabled only from here, once the title appears at 2 s.
        tweenDone = true;
        TitleSetup.SetActive(true);
        iTween.ScaleFrom(Title.gameObject, iTween.Hash("scale", new Vector3(2.5f, 2.5f, 2.5f), "time", 1, "delay", 0));
    }

    void moveFlare()
    {
        iTween.MoveTo(FlarePos.gameObject, iTween.Hash("position", Title.position, "time", 1));
    }

    void DelayedMove()
    {
        for (int i = 0; i < MenuButtons.Length; i++)
        {
            // Staggered by 0.2 s per button: button 0 moves at 2.5 s and button 2 at 2.9 s.
            iTween.MoveTo(MenuButtons[i].gameObject, iTween.Hash("x", MenuButtons[i].position.x - 8, "time", .4f, "delay", i * .2f, "easetype", iTween.EaseType.easeOutQuad));
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (tweenDone)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
            }
        }
    }
    public void closeExit()
    {
        clickz.Play();
        Debug.Log("Closse");
        TitleCam.SetActive(true);
        ShowMenu();
        // The exit page is hidden by zero scale, not deactivated, so it stays active in the
        // hierarchy.
        ExitPage.transform.localScale = new Vector3(0, 0, 0);
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void Play()
    {
        PlayBtnSound.Play();
        SceneFader.instance.FadeIn(false);
        // The scene load waits 1 s in GotoNext, letting the fader call run before TrainSelection
        // loads.
        Invoke("GotoNext", 1);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Menu:Play");
    }
    void GotoNext()
    {
        Application.LoadLevel("TrainSelection");
    }

    public void ShowSettings(bool show)
    {
        clickz.Play();
        if (show)
        {
            SettingsPanel.SetActive(true);
            TitleCam.SetActive(false);
            AllButns.SetActive(false);

        }
        else
        {
            SettingsPanel.SetActive(false);
            TitleCam.SetActive(true);
            AllButns.SetActive(true);
        }
        // Logged for both opening and closing, since it sits outside the branch.
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Menu:Settings");
    }
    public void NoAds()
    {
        Purchaser.Instance.BuyProductID(0);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Menu:NoAds");
    }
    public void ShowStore()
    {
        clickz.Play();
        TitleCam.SetActive(false);
        AllButns.SetActive(false);
        StorePanel.SetActive(true);
        SettingsPanel.SetActive(false);
        TitleCam.SetActive(false);
        // Runs TweenStore through SendMessage on the panel's components after it is activated.
        StorePanel.SendMessage("TweenStore");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Menu:Store");
    }
    public void HideMenu()
    {
        TitleCam.SetActive(false);
        AllButns.SetActive(false);
    }
    public void ShowMenu()
    {
        clickz.Play();
        TitleCam.SetActive(true);
        AllButns.SetActive(true);
    }

}
