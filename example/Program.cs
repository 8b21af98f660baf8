// The example that does the engine's part for the game's scripts: it builds the objects that each
// scene would hold, with the fields that the scripts expect set, runs the frames, turns each typed
// line into a tap or a host event and prints what the screen shows. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using RGSK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    // About a second of frames after each line, so that the scripts' Invoke delays complete.
    const int FramesPerLine = 40;
    static readonly string[] CarNames = { "Roadster", "Rally", "Racer" };
    static readonly Dictionary<int, (Image image, Color color)> pinColors = new Dictionary<int, (Image, Color)>();
    static readonly HashSet<int> pulsingPins = new HashSet<int>();
    static GameObject gates, results;
    static Collider playerCollider;

    public static void Main() => Run(Console.In);

    /// <summary>Launches the game, plays the typed lines and quits at the end of input.</summary>
    public static void Run(TextReader input)
    {
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("LevelSelection", BuildLevelSelection);
        for (int level = 1; level <= 30; level++)
        {
            int number = level;
            Engine.RegisterScene("Level" + number, () => BuildLevel(number));
        }
        Engine.Launch("Splash");
        RunFrames(1);
        PrintScreen();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            RunFrames(FramesPerLine);
            PrintScreen();
        }
        Console.WriteLine("quit");
        Engine.Quit();
    }

    static void Do(string[] words)
    {
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                RunFrames((int)(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.DeltaTime));
                break;
            case "gate":
                // The player's car crosses the gates' trigger.
                gates?.SendMessage("OnTriggerEnter", playerCollider);
                break;
            case "finish":
                Finish(words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray());
                break;
            case "escape":
                Engine.PressKey(KeyCode.Escape);
                break;
            case "pause":
                Engine.SendAppEvent("OnApplicationFocus", false);
                Engine.SendAppEvent("OnApplicationPause", true);
                break;
            case "resume":
                Engine.SendAppEvent("OnApplicationPause", false);
                Engine.SendAppEvent("OnApplicationFocus", true);
                break;
            case "pin":
                Tap("Pin" + words[1]);
                break;
            default:
                Tap(char.ToUpperInvariant(words[0][0]) + words[0].Substring(1));
                break;
        }
    }

    /// <summary>Taps the button of that name on screen; a hidden or disabled one is not tapped.</summary>
    static void Tap(string buttonName)
    {
        List<Button> buttons = Engine.Objects.Where(g => g.name == buttonName).Select(g => g.GetComponent<Button>()).Where(b => b != null).ToList();
        Button button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy);
        if (buttons.Count == 0)
        {
            Console.WriteLine("no " + buttonName + " button here");
        }
        else if (button == null)
        {
            Console.WriteLine(buttonName + " is hidden: not tapped");
        }
        else if (!button.interactable)
        {
            Console.WriteLine(buttonName + " is disabled: not tapped");
        }
        else
        {
            Console.WriteLine("tap " + buttonName);
            button.onClick.Invoke();
        }
    }

    /// <summary>The race ends with these results: RANK LAP DRIFT LONGEST SPEED.</summary>
    static void Finish(float[] values)
    {
        Statistics statistics = GameManager.getInstance.playerStatistics;
        if (!statistics || statistics.finishedRace)
        {
            Console.WriteLine("no race running");
            return;
        }
        int rank = (int)values[0];
        statistics.rank = rank;
        statistics.lap = (int)values[1];
        DriftPointController drift = statistics.GetComponent<DriftPointController>();
        drift.totalDriftPoints = values[2];
        drift.longestDrift = values[3];
        RankManager.instance.racerRanks = Enumerable.Range(1, rank)
            .Select(r => new RacerRank { speedRecord = r == rank ? values[4] : 0 }).ToArray();
        statistics.FinishRace();
        results.SetActive(true);
    }

    static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            foreach (LevelPin pin in Live<LevelPin>())
            {
                Image image = pin.GetComponent<Image>();
                if (pinColors.TryGetValue(pin.levelIndex, out var last) && ReferenceEquals(last.image, image) && !last.color.Equals(image.color))
                {
                    pulsingPins.Add(pin.levelIndex);
                }
                pinColors[pin.levelIndex] = (image, image.color);
            }
        }
    }

    static List<T> Live<T>() where T : Component =>
        Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();

    static void PrintScreen()
    {
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            if (text != null)
            {
                Console.WriteLine("  " + go.name + ": " + text.text.Replace("\n", "\n    "));
            }
            if (image != null && image.sprite != null)
            {
                Console.WriteLine("  " + go.name + ": " + image.sprite.name);
            }
        }
        Console.WriteLine("  Buttons: " + string.Join(", ", Live<Button>().Where(b => b.GetComponent<LevelPin>() == null)
            .Select(b => b.name + (b.interactable ? "" : " (disabled)"))));
        if (Live<LevelPin>().Count > 0)
        {
            Console.WriteLine("  Pins: " + string.Join(" ", Live<LevelPin>().OrderBy(p => p.levelIndex)
                .Select(p => p.levelIndex + (pulsingPins.Contains(p.levelIndex) ? "*" : ""))) + "   (* pulses)");
        }
        foreach (CarRotator model in Live<CarRotator>())
        {
            Console.WriteLine("  Car on show: " + model.name + ", turned " + model.transform.eulerAngles.y.ToString("0") + " degrees");
        }
        Statistics statistics = GameManager.getInstance ? GameManager.getInstance.playerStatistics : null;
        if (statistics)
        {
            Console.WriteLine("  Player car: " + statistics.name + ", race time " + statistics.totalRaceTime);
            Console.WriteLine("  Gates: " + string.Join(", ", Engine.Objects.Where(g => g.name.EndsWith("Gate") && g.activeInHierarchy).Select(g => g.name)));
        }
        pulsingPins.Clear();
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button NewButton(string name, GameObject parent, params Action[] calls)
    {
        Button button = Child(name, parent).AddComponent<Button>();
        foreach (Action call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    static void BuildSplash()
    {
        new GameObject("Splash").AddComponent<SplashController>().duration = 2;
        new GameObject("DataManager").AddComponent<DataManager>();
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.allCars = CarNames.Select(carName =>
        {
            GameObject car = Child(carName, gameManager.gameObject);
            car.SetActive(false);
            return car;
        }).ToArray();
        AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
        ads.gameTitle = "Racing Game";
        ads.socialMessage = "I am racing through 30 levels. Race me!";
        // The ad plug-in calls back the object of this name.
        NativeMediation mediation = new GameObject("NativeMediation").AddComponent<NativeMediation>();
        mediation.appId = "example-app-id";
        mediation.interstitialAdUnitId = "example-interstitial-id";
        mediation.rewardedAdUnitId = "example-rewarded-id";
        mediation.testDeviceId = "example-test-device";
        mediation.chartboostAppId = "example-chartboost-id";
        mediation.chartboostAppSignature = "example-chartboost-signature";
    }

    static void BuildLevelSelection()
    {
        AudioController audio = new GameObject("Audio").AddComponent<AudioController>();
        audio.tapSFX = Child("Tap", audio.gameObject).AddComponent<AudioSource>();
        Action tap = audio.PlayTap;

        GameObject map = new GameObject("Map");
        GameObject garage = new GameObject("Garage");
        garage.SetActive(false);
        LevelSelectionHandler handler = map.AddComponent<LevelSelectionHandler>();
        handler.map = map;
        handler.garage = garage;
        handler.totalCoinsTxt = Label("Coins", map);
        handler.allLevels = Enumerable.Range(1, 30).Select(level =>
        {
            GameObject pinObject = Child("Pin" + level, map);
            pinObject.AddComponent<Image>();
            pinObject.AddComponent<Button>().onClick.AddListener(tap);
            LevelPin pin = pinObject.AddComponent<LevelPin>();
            pin.levelIndex = level;
            pin.selectionHandler = handler;
            pin.levelDetails = Child("Details" + level, pinObject);
            LevelDetails details = pin.levelDetails.AddComponent<LevelDetails>();
            details.levelReward = 100 * level;
            details.levelDifficulty = (DIFFICULTY)((level - 1) / 10);
            details.reward = Label("Reward", pin.levelDetails);
            details.difficulty = Label("Difficulty", pin.levelDetails);
            return pin;
        }).ToArray();
        handler.emptyPanel = (RectTransform)Child("EmptyPanel", map).transform;
        handler.startButton = NewButton("Start", map, handler.OnClickStartMission, tap).gameObject;
        handler.loading = Child("Loading", map);
        Label("LoadingText", handler.loading, "Loading...");
        NewButton("Garage", map, handler.OnClickGarage, tap);
        NewButton("Video", map, handler.OnClickWatchVideo, tap);
        NewButton("Share", map, () => AdsManager.getInstance.ShareScreenshot(), tap);

        GarageController garageController = garage.AddComponent<GarageController>();
        garageController.garage = garage;
        garageController.map = map;
        garageController.totalCoinsTxt = Label("Coins", garage);
        garageController.topSpeed = Label("TopSpeed", garage);
        garageController.acceleration = Label("Acceleration", garage);
        garageController.price = Label("Price", garage);
        int[] topSpeeds = { 160, 200, 240 }, accelerations = { 6, 8, 10 }, prices = { 0, 1000, 2500 };
        garageController.allCars = Enumerable.Range(0, CarNames.Length).Select(i =>
        {
            GameObject model = Child(CarNames[i] + "Model", garage);
            model.AddComponent<CarRotator>().speed = 45;
            return new Car { topSpeed = topSpeeds[i], acceleration = accelerations[i], price = prices[i], car = model };
        }).ToArray();
        garageController.nextBtn = NewButton("Next", garage, garageController.ShowNextCar, tap).gameObject;
        garageController.previousBtn = NewButton("Previous", garage, garageController.ShowPreviousCar, tap).gameObject;
        garageController.actionBtnTxt = Label("BuyLabel", NewButton("Buy", garage, garageController.OnClickBuy, tap).gameObject);
        NewButton("Back", garage, garageController.OnClickBack, tap);
        NewButton("Video", garage, garageController.OnClickWatchVideo, tap);
    }

    static void BuildLevel(int level)
    {
        GameObject race = new GameObject("Race");
        race.AddComponent<RaceManager>().totalLaps = level;
        race.AddComponent<RankManager>();
        race.AddComponent<SoundManager>().sounds = new[] { Child("Tap", race).AddComponent<AudioSource>() };

        // The kit's spawner: the player's car is the one selected in the garage.
        GameObject car = new GameObject(GameManager.getInstance.GetSelectedVehicle().name);
        GameManager.getInstance.playerStatistics = car.AddComponent<Statistics>();
        car.AddComponent<DriftPointController>();
        GameObject body = Child("Body", car);
        body.tag = "PlayerCarCollider";
        playerCollider = body.AddComponent<Collider>();

        gates = new GameObject("Gates");
        AssemblyController assembly = gates.AddComponent<AssemblyController>();
        assembly.startAssembly = Child("StartGate", gates);
        assembly.finishAssembly = Child("FinishGate", gates);

        results = new GameObject("Results");
        results.SetActive(false);
        RaceCompleteHandler handler = results.AddComponent<RaceCompleteHandler>();
        handler.title = Child("Title", results).AddComponent<Image>();
        handler.successTitle = new Sprite("Success");
        handler.failureTitle = new Sprite("Failure");
        handler.detailsTxt = Label("Details", results);
        handler.loading = Child("Loading", results);
        Label("LoadingText", handler.loading, "Loading...");
        handler.continueBtn = NewButton("Continue", results, handler.OnClickContinue);
        NewButton("Back", results, handler.OnClickBack);
    }
}
