/*
 * Drives the game from standard input: each line is one command followed by one 1/60 s frame, and
 * a failing command prints an error instead of ending the loop. Boot hands Build to
 * Engine.BuildScene and queues Menu, so this load and every later one is built by Build, which
 * makes placeholder objects and wires the game's component fields by hand. Commands reach the
 * scripts in three ways: simulated input, direct writes to TrainController followed by showing a
 * result screen, or SendMessage to a named object.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: builds each scene in code with placeholder objects (no art),
/// runs the frames and turns typed commands into taps, keys and button presses.
/// </summary>
public static class Host
{
    static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Unknown object names, missing words and bad numbers all end up in this catch as one
            // [error] line.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("[error] " + e.Message);
            }
        }
    }

    /// <summary>Starts in Menu.</summary>
    public static void Boot()
    {
        // Has to be set before the first frame, because Engine.Frame calls BuildScene as soon as
        // it applies a pending load.
        Engine.BuildScene = Build;
        Application.LoadLevel("Menu");
        // A zero-second frame: nothing advances, but the queued Menu load is applied at its end
        // and Awake runs on the new objects; their Start waits for the next frame.
        Engine.Frame(0);
    }

    /// <summary>Runs one command, then one frame (wait runs its own frames).</summary>
    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        // Runs of spaces collapse, and a blank line leaves words empty, so words[0] throws and is
        // reported.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                // Seconds become 60 Hz frames, rounded: wait 1.5 runs 90 frames and wait 0.001
                // runs none; it returns before the shared frame at the end of Run.
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--)
                {
                    Engine.Frame(1 / 60f);
                }
                return;
            case "load":
                Application.LoadLevel(words[1]);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "down":
            case "drag":
            case "up":
                // down and drag hold the button and up releases it; the point is in screen pixels,
                // so down 400 240 aims at the camera's own x and y.
                Input.SetMouse(words[0] != "up", new Vector3(Number(words[1]), Number(words[2]), 0));
                break;
            case "win":
                // Before any level has been built TrainController.instance is null and this
                // throws.
                TrainController.instance.LevelStars = int.Parse(words[1]);
                TrainController.instance.TotalXP = int.Parse(words[2]);
                // The values are written first, then SetActive wakes the screen's behaviours at
                // once; their Start runs in the frame at the end of Run.
                Find("LevelComplete").SetActive(true);
                break;
            case "fail":
                TrainController.instance.failType = Enum.Parse<FailType>(words[1]);
                Find("LevelFail").SetActive(true);
                break;
            case "show":
                Show(string.Join(" ", words, 1, words.Length - 1));
                break;
            case "prefs":
                // Keys that were never set print 0 or an empty string, the PlayerPrefs defaults.
                Console.WriteLine("TotalMoney " + PlayerPrefs.GetInt("TotalMoney") + ", LevelsUnlocked " + PlayerPrefs.GetInt("LevelsUnlocked") + ", StarsSaved " + PlayerPrefs.GetString("StarsSaved"));
                break;
            default:
                // Any other line is object, method and an optional argument: Objective
                // ShowObjective 3 calls ShowObjective(3) even while the popup is inactive, because
                // Find also returns inactive objects; a one-word line throws on words[1].
                Find(words[0]).SendMessage(words[1], words.Length > 2 ? Argument(words[2]) : null);
                break;
        }
        // Every command except wait gets one 1/60 s frame, so Start, Update, due invokes,
        // coroutine steps and scene loads happen before the next line is read.
        Engine.Frame(1 / 60f);
    }

    static void Show(string name)
    {
        GameObject g = Find(name);
        Transform t = g.transform;
        string line = name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + t.position + ", scale " + t.localScale + ", forward " + t.forward;
        Text text = g.GetComponent<Text>();
        Image image = g.GetComponent<Image>();
        AudioSource audio = g.GetComponent<AudioSource>();
        if (text)
        {
            line += ", text \"" + text.text + "\"";
        }
        if (image)
        {
            // Invariant culture keeps the point as decimal separator, giving for example fill
            // 0.50, alpha 1.00.
            line += string.Format(CultureInfo.InvariantCulture, ", fill {0:0.00}, alpha {1:0.00}", image.fillAmount, image.color.a);
        }
        if (audio)
        {
            line += audio.isPlaying ? ", playing" : ", not playing";
        }
        Console.WriteLine(line);
    }

    /// <summary>
    /// Unlike Engine.Find, a missing name throws here, so the command fails with the object's name
    /// in the message.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject g = Engine.Find(name);
        if (!g)
        {
            throw new ArgumentException(name + " is not in the scene");
        }
        return g;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>A button's argument: int, float, bool or text.</summary>
    static object Argument(string word)
    {
        // Tried in order: 3 becomes int 3, 3.5 a float, true or False a bool, and any other word
        // stays a string.
        if (int.TryParse(word, out int i))
        {
            return i;
        }
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
        {
            return f;
        }
        if (bool.TryParse(word, out bool b))
        {
            return b;
        }
        return word;
    }

    static void Build(string scene)
    {
        // Kept objects survive later loads, so after the first build SceneFader.instance stays set
        // and the managers are made once; after Engine.Reset the destroyed instance reads false
        // and they are made again.
        if (!SceneFader.instance)
        {
            BuildPersistent();
        }
        if (scene == "Menu")
        {
            BuildMenu();
        }
        else if (scene == "LevelSelection")
        {
            BuildLevelSelection();
        }
        else if (scene == "Loading")
        {
            Loading loading = Make("Loading").AddComponent<Loading>();
            loading.Bar = Make("Bar", loading.gameObject).AddComponent<Image>();
            loading.infotext = Make("Tip", loading.gameObject).AddComponent<Text>();
        }
        else if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out int n) && n >= 1 && n <= 15)
        {
            BuildLevel(n);
        }
        else
        {
            Debug.Log(scene + ": no objects; its scripts are not part of this code");
        }
    }

    /// <summary>What a first Unity scene would make and keep with DontDestroyOnLoad.</summary>
    static void BuildPersistent()
    {
        GameObject fader = Make("SceneFader");
        Image black = fader.AddComponent<Image>();
        black.color = new Color(0, 0, 0, 1);
        fader.AddComponent<SceneFader>().FadeImage = black;
        GameObject sound = Make("BGSoundManager");
        sound.AddComponent<BGSoundManager>().Sources = new[] { Make("MenuMusic", sound).AddComponent<AudioSource>(), Make("GameMusic", sound).AddComponent<AudioSource>() };
        Make("AdsManager").AddComponent<AdsManager>();
        // Set before its Start copies Duration into the countdown, so the gift is won 60 game
        // seconds after that Start.
        Make("FreeGiftCountDown").AddComponent<FreeGiftCountDown>().Duration = 60;
    }

    static void BuildMenu()
    {
        Menu menu = Make("Menu").AddComponent<Menu>();
        menu.SettingsPanel = Make("Settings", null, false);
        menu.StorePanel = Make("Store", null, false);
        // Store sits on an inactive panel, so its Awake waits until the panel is shown, though
        // SendMessage reaches it before then.
        menu.StorePanel.AddComponent<Store>().AllButtons = MakeAll(menu.StorePanel, true, "StoreCoins", "StoreNoAds");
        menu.AllButns = Make("Buttons");
        menu.MenuButtons = Array.ConvertAll(MakeAll(menu.AllButns, true, "PlayButton", "StoreButton", "SettingsButton"), g => g.transform);
        menu.miniButtons = Array.ConvertAll(MakeAll(null, true, "MoreGamesButton", "NoAdsButton"), g => g.transform);
        menu.TitleSetup = Make("TitleSetup", null, false);
        // Title is active itself but stays inactive in the hierarchy until TitleSetup is shown.
        menu.Title = Make("Title", menu.TitleSetup, true, 0, 2).transform;
        menu.FlarePos = Make("FlarePos", null, true, -3, 2).transform;
        menu.TitleCam = Make("TitleCam");
        menu.ExitPage = Make("ExitPage");
        menu.clickz = Make("Click").AddComponent<AudioSource>();
        menu.PlayBtnSound = Make("PlaySound").AddComponent<AudioSource>();
    }

    /// <summary>Level n at x = 2.2 n + 1.4; path n runs from level n - 1 to level n.</summary>
    static void BuildLevelSelection()
    {
        LevelSelection map = Make("LevelSelection").AddComponent<LevelSelection>();
        map.LevelContainer = Make("Levels");
        map.PathsContainer = Make("Paths");
        for (int n = 1; n <= 15; n++)
        {
            // Level 1 sits at x 3.6 and level 15 at 34.4; the BoxCollider makes each one a
            // Physics.Raycast target within 0.5 units of its x and y.
            GameObject level = Make("Level " + n, map.LevelContainer, true, 2.2f * n + 1.4f);
            level.AddComponent<BoxCollider>();
            LevelButton button = level.AddComponent<LevelButton>();
            button.FlareEffect = Make("Level " + n + " Flare", level, false);
            button.Stars = MakeAll(level, false, "Level " + n + " Star 1", "Level " + n + " Star 2", "Level " + n + " Star 3");
            GameObject path = Make("Path " + n, map.PathsContainer);
            // Each path starts at the previous level: path 2 runs from 3.6 to 5.8, and path 1
            // starts at 1.4, where no level stands.
            Make("Path " + n + " Start", path, true, 2.2f * n - 0.8f);
            Make("Path " + n + " End", path, true, 2.2f * n + 1.4f);
        }
        map.Train = Make("Train");
        // With the camera at x 3.6, the screen centre at 400 by 240 pixels aims straight at level
        // 1.
        map.MyCam = Make("Main Camera", null, true, 3.6f, 0, -10);
        map.MyCam.AddComponent<Camera>();
        map.unlockBtn = Make("UnlockButton");
        map.Objective = Make("Objective", null, false);
        ObjectivePopUp popUp = map.Objective.AddComponent<ObjectivePopUp>();
        popUp.levelSelection = map;
        popUp.ObjectiveText = Make("ObjectiveText", map.Objective).AddComponent<Text>();
        popUp.Objectives = new string[15];
        for (int i = 0; i < 15; i++)
        {
            popUp.Objectives[i] = "Reach station " + (i + 1);
        }
        map.FreeGift = Make("FreeGift", null, false);
        map.FreeGiftChild = Make("FreeGiftChild", map.FreeGift);
        map.freeClaim = Make("ClaimButton", map.FreeGift);
        map.btnclicksnd = Make("Click").AddComponent<AudioSource>();
    }

    static void BuildLevel(int n)
    {
        GameObject trainObject = Make("TrainController");
        TrainController train = trainObject.AddComponent<TrainController>();
        // Fields are set before any Awake or Start, since those only run after the whole scene is
        // built.
        train.CurLevel = n;
        train.Scon = trainObject.AddComponent<SplineController>();
        train.Scon.engineRb = Make("Engine", null, true, 0, 0, 20).AddComponent<Rigidbody>();
        GameObject cam = Make("Camera", null, true, 0, 5, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<LookAt>();

        GameObject completeScreen = Make("LevelComplete", null, false);
        LevelComplete complete = completeScreen.AddComponent<LevelComplete>();
        complete.Stars = MakeAll(completeScreen, false, "Star 1", "Star 2", "Star 3");
        complete.XPText = Make("XPText", completeScreen).AddComponent<Text>();
        complete.RewardText = Make("RewardText", completeScreen).AddComponent<Text>();
        complete.btnclkz = completeScreen.AddComponent<AudioSource>();
        complete.AllButtons = MakeAll(completeScreen, true, "HomeButton", "NextButton", "DoubleCoinsButton");
        complete.Money = new int[15];
        for (int i = 0; i < 15; i++)
        {
            // Money[i] is 400 + 100 i: 400 at index 0 up to 1800 at index 14.
            complete.Money[i] = 400 + 100 * i;
        }
        complete.FreeGift = Make("CompleteGift", completeScreen, false);
        complete.RatePanel = Make("RatePanel", completeScreen, false);
        complete.RateChild = Make("RateChild", complete.RatePanel);
        complete.RateBtn = Make("RateButton", complete.RatePanel);

        GameObject failScreen = Make("LevelFail", null, false);
        LevelFail fail = failScreen.AddComponent<LevelFail>();
        fail.msg = Make("FailText", failScreen).AddComponent<Text>();
        fail.msg2 = Make("FailText2", failScreen).AddComponent<Text>();
        fail.AllMsgs = new[] { "You crashed!", "You jumped a red signal!", "Time is up!" };
        fail.msgs2 = new[] { "Keep to the speed limit", "Stop at every red signal", "Drive faster between stations" };
        fail.AllButtons = MakeAll(failScreen, true, "RetryButton", "FailHomeButton");
        fail.clickz = failScreen.AddComponent<AudioSource>();
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent ? parent.transform : null;
        g.transform.position = new Vector3(x, y, z);
        // During a scene build no Awake runs here, because WakeAll returns early until the whole
        // scene exists.
        g.SetActive(active);
        return g;
    }

    static GameObject[] MakeAll(GameObject parent, bool active, params string[] names)
    {
        return Array.ConvertAll(names, name => Make(name, parent, active));
    }
}
