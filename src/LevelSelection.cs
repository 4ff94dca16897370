/*
 * Drives the level map. Awake loads the unlocked count and saved stars, then numbers each child of
 * LevelContainer as a LevelButton and marks it unlocked, flared and starred. It then moves the
 * train along the path to the latest unlocked level and centres the camera on it. Update turns
 * horizontal mouse drags into smoothed camera panning clamped to a fixed x range, and opens the
 * objective popup when an unlocked level button is released without dragging. While the free gift
 * panel is active, selection and drag input are ignored.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour
{
    public GameObject LevelContainer;
    public GameObject PathsContainer;
    public GameObject[] AllLevels;
    public GameObject[] AllPaths;
    public Transform[] PathtoGo;
    public int LevelToGo;
    public GameObject Train;
    public GameObject MyCam;
    public Transform[] bounds;

    #region Drag
    /// <summary>
    /// xPrev trails xCur each frame, and their gap, xDif, is what pans the camera.
    /// </summary>
    public float xPrev, xCur, xDif;
    bool Dragging = false;
    /// <summary>
    /// Static, so the chosen level number stays readable from other scripts after this scene is
    /// unloaded.
    /// </summary>
    public static int LevelSelected;
    #endregion
    int LevelsUnlocked;
    public GameObject unlockBtn;
    public GameObject freeClaim;
    public AudioSource btnclicksnd;
    public GameObject Objective;
    public GameObject FreeGift;
    public GameObject FreeGiftChild;
    /// <summary>
    /// Awake replaces this with the saved array.
    /// </summary>
    public int[] StarsArray = new int[15];

    public void BuyLevelUnlock()
    {
        btnclicksnd.Play();
        Purchaser.Instance.BuyProductID(6);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelSelection:UnlockAllLevels");
    }

    void showfreegift()
    {
        // The panel opens only when FreeGiftCountDown reports a won gift, and opening it also
        // starts that countdown again.
        if (FreeGiftCountDown.FreeGiftWon)
        {
            FreeGift.SetActive(true);
            FreeGiftCountDown.instance.StartCounter();
            iTween.ScaleFrom(freeClaim, iTween.Hash("x", .2f, "time", 1, "easetype", iTween.EaseType.easeOutElastic));
            iTween.PunchRotation(FreeGiftChild, iTween.Hash("z", 3, "time", 1.1f, "easetype", iTween.EaseType.easeInOutElastic));
        }
    }
    public void ClaimFreeGift()
    {
        btnclicksnd.Play();
        PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + 500);
        FreeGift.SetActive(false);
    }
    public void Back()
    {
        btnclicksnd.Play();
        Application.LoadLevel("TrainSelection");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelSelection:Back");
    }


    void Awake()
    {
        iTween.PunchScale(unlockBtn, iTween.Hash("x", .4f, "y", .4f, "time", 2, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutElastic));
        iTween.PunchRotation(unlockBtn, iTween.Hash("z", 6, "time", 2, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutElastic));
        if (SceneFader.instance)
            SceneFader.instance.FadeIn(true);
        // On first run level 1 is unlocked, so at least one level is always playable.
        if (!PlayerPrefs.HasKey("LevelsUnlocked"))
        {
            PlayerPrefs.SetInt("LevelsUnlocked", 1);
        }
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
        LevelToGo = LevelsUnlocked;
        // Capped at 15: with 20 unlocked, the train and camera still go to level 15. Both
        // containers need at least LevelToGo children, since index LevelToGo - 1 is used on each.
        if (LevelToGo > 15)
        {
            LevelToGo = 15;
        }
        StarsArray = PlayerPrefsX.GetIntArray("StarsSaved");
        // An empty saved array, as on first run, becomes 50 zeros and is saved, so LevelComplete
        // finds an entry for each level.
        if (StarsArray.Length == 0)
        {
            StarsArray = new int[50];
            PlayerPrefsX.SetIntArray("StarsSaved", StarsArray);
        }
        // Buttons are numbered by child order, 1-based: child 0 is level 1. StarsArray must have
        // an entry for every child.
        AllLevels = new GameObject[LevelContainer.transform.childCount];
        for (int i = 0; i < AllLevels.Length; i++)
        {
            AllLevels[i] = LevelContainer.transform.GetChild(i).gameObject;
            AllLevels[i].GetComponent<LevelButton>().LevelNum = i + 1;
            if (AllLevels[i].GetComponent<LevelButton>().LevelNum <= LevelsUnlocked)
            {
                AllLevels[i].GetComponent<LevelButton>().unLocked = true;
            }
            // Only the highest unlocked level gets the flare.
            if (AllLevels[i].GetComponent<LevelButton>().LevelNum == LevelsUnlocked)
            {
                AllLevels[i].GetComponent<LevelButton>().FlareEffect.SetActive(true);
            }
            AllLevels[i].GetComponent<LevelButton>().starsGot = StarsArray[i];
        }

        AllPaths = new GameObject[PathsContainer.transform.childCount];
        for (int i = 0; i < AllPaths.Length; i++)
        {
            AllPaths[i] = PathsContainer.transform.GetChild(i).gameObject;
        }
        // A level's path is the ordered children of its path object. The train snaps to the first
        // point, then follows all of them over 2 seconds, turning to face its direction.
        PathtoGo = new Transform[AllPaths[LevelToGo - 1].transform.childCount];
        for (int i = 0; i < PathtoGo.Length; i++)
        {
            PathtoGo[i] = AllPaths[LevelToGo - 1].transform.GetChild(i);
        }

        Train.transform.position = PathtoGo[0].position;
        iTween.MoveTo(Train.gameObject, iTween.Hash("path", PathtoGo, "time", 2, "orientToPath", true, "easetype", iTween.EaseType.easeInOutSine));

        Vector3 tempCamPos = MyCam.transform.position;
        // Only the camera's x changes, so its height and depth stay as placed.
        tempCamPos.x = AllLevels[LevelToGo - 1].transform.position.x;
        MyCam.transform.position = tempCamPos;
        // Fires when the 2-second train move ends, and only shows the objective if it isn't
        // already open.
        Invoke("AutoObjective", 2);
        showfreegift();
    }
    void AutoObjective()
    {
        if (!Objective.activeInHierarchy)
        {
            Objective.SetActive(true);
            Objective.GetComponent<ObjectivePopUp>().ShowObjective(LevelToGo);
        }
    }
    /// <summary>
    /// Keeps camera x within [3.6, 34.61]; for example, 40 becomes 34.61 and 1 becomes 3.6.
    /// </summary>
    float ClampPos(float x)
    {
        if (x < 3.6f)
        {
            x = 3.6f;
        }
        if (x > 34.61f)
        {
            x = 34.61f;
        }
        return x;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

        }
        if (Input.GetMouseButtonDown(0))
        {
            // A press always starts a drag and zeroes xDif. Both xPrev and xCur take the press
            // position so the camera doesn't jump.
            Dragging = true;
            xDif = 0;
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (!hit.transform.GetComponent<LevelButton>())
                {
                    Dragging = true;
                }

            }
            xPrev = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
            xCur = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;

        }
        // The target x follows the pointer only while held and while the gift panel is hidden.
        if (Input.GetMouseButton(0) && Dragging && !FreeGift.activeInHierarchy)
        {
            xCur = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
        }
        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.GetComponent<LevelButton>())
                {
                    // A release counts as a tap only when |xDif| is under 0.001, meaning the
                    // camera has nearly stopped. Releases during or just after a drag are ignored,
                    // as are locked levels.
                    if (Mathf.Abs(xDif) < 0.001f && hit.transform.GetComponent<LevelButton>().unLocked && !FreeGift.activeInHierarchy)
                    {
                        LevelSelected = hit.transform.GetComponent<LevelButton>().LevelNum;
                        Objective.SetActive(true);
                        Objective.GetComponent<ObjectivePopUp>().ShowObjective(LevelSelected);
                    }
                }
            }
            Dragging = false;
        }
        // Runs every frame, so the camera keeps easing after release until xPrev catches xCur.
        // xPrev closes deltaTime*3 of the gap, about 5% per frame at 60 fps. The camera moves
        // 2*xDif units, so dragging right (xCur rising) makes xDif negative and moves the camera
        // left.
        xPrev = Mathf.Lerp(xPrev, xCur, Time.deltaTime * 3);
        xDif = xPrev - xCur;
        Vector3 newPos = MyCam.transform.position;
        newPos.x = newPos.x + xDif * 2;
        newPos.x = ClampPos(newPos.x);
        MyCam.transform.position = newPos;
    }

    public void GotoLevl(int levelnum)
    {
        btnclicksnd.Play();
        // Same hand-off as LevelFail.Retry: the scene name goes to Loading.LevelToGO, then the
        // Loading scene is opened.
        Loading.LevelToGO = "Level" + levelnum;
        Application.LoadLevel("Loading");
    }
    public void GetFreeCoins()
    {
        Debug.Log("Free Coins");

        AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelSelection:FreeCoins");
    }


}
