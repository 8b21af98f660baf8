/*
 * Plays the racing example end to end through Play.Run and checks the printed screens: splash to
 * map, pin details, garage browsing, buying and selecting, the pass or fail rule of each kind of
 * level, rewards and unlocking, ignored taps, and progress kept across launches. Each test starts
 * from its own save, seeded with prefs JSON whose first object holds currentlevel and totalcoins.
 */
using System.Linq;
using Xunit;

public class GameTests
{
    [Fact]
    public void SplashOpensTheMapAfterItsDuration()
    {
        Play.NewSave();
        // Each empty line is one step with no command: the splash shows after the first and the
        // map after the second.
        string[] s = Play.Run("", "");
        Assert.Contains("Scene: Splash", s[1]);
        Assert.Contains("Scene: LevelSelection", s[2]);
    }

    [Fact]
    public void MapShowsCoinsAndUnlockedPinsWithTheSavedLevelPulsing()
    {
        Play.NewSave("[{\"currentlevel\":3,\"totalcoins\":250},{}]");
        string[] s = Play.Run("wait 1");
        Assert.Contains("Coins: $250", s[1]);
        // Levels 1 to 3 are unlocked and the star marks pin 3, the saved currentlevel; no pin is
        // picked yet, so Start is absent.
        Assert.Contains("Pins: 1 2 3* ", s[1]);
        Assert.DoesNotContain("Start", s[1]);
    }

    [Fact]
    public void TappingAPinTogglesItsDetailsAndStart()
    {
        Play.NewSaveAtLevel(3);
        // Rewards are $100 per level number: pin 1 shows $100, pin 3 replaces it with $300, and a
        // second tap on pin 3 hides the details and Start.
        string[] s = Play.Run("wait 1", "pin 1", "pin 3", "pin 3");
        Assert.Contains("Reward: Reward : $100\n  Difficulty: Difficulty : EASY\n  Buttons: Start,", s[2]);
        Assert.Contains("Reward: Reward : $300\n  Difficulty: Difficulty : EASY\n  Buttons: Start,", s[3]);
        Assert.DoesNotContain("$100", s[3]);
        Assert.DoesNotContain("Reward", s[4]);
        Assert.DoesNotContain("Start", s[4]);
    }

    [Fact]
    public void StartOpensTheLevelWithItsRewardAndTheSelectedCar()
    {
        Play.NewSaveAtLevel(2);
        string[] s = Play.Run("wait 1", "pin 2", "start", "finish 1 2 0 0 0");
        Assert.Contains("Scene: Level2", s[3]);
        Assert.Contains("Player car: Roadster", s[3]);
        Assert.Contains("Reward : +$200", s[4]);
    }

    [Fact]
    public void GarageReplacesTheMapAndBack()
    {
        Play.NewSave();
        string[] s = Play.Run("wait 1", "garage", "back");
        Assert.Contains("Car on show: RoadsterModel", s[2]);
        Assert.DoesNotContain("Pins", s[2]);
        Assert.Contains("Pins: 1*", s[3]);
        Assert.DoesNotContain("Car on show", s[3]);
    }

    [Fact]
    public void BrowsingShowsEachCarTurningWithItsStatsAndEndButtonsHidden()
    {
        Play.NewSave();
        string[] s = Play.Run("wait 1", "garage", "wait 0", "next", "next", "previous");
        Assert.Contains("Price: Price : Purchased\n  BuyLabel: Selected\n  Buttons: Next, Buy,", s[2]);
        // The text after "turned" is the model's rotation, which must change between two screens
        // even though nothing else is done.
        Assert.NotEqual(s[2].Split("turned")[1], s[3].Split("turned")[1]);
        // The second Next reaches the last car, so Next is hidden and only Previous and Buy
        // remain.
        Assert.Contains("Top Speed : 240\n  Acceleration: Acceleration : 10\n  Price: Price : 2500\n  BuyLabel: Buy\n  Buttons: Previous, Buy,", s[5]);
        Assert.Contains("Car on show: RallyModel", s[6]);
        Assert.Single(s[6].Split('\n'), line => line.Contains("Car on show"));
    }

    [Fact]
    public void BuyingTakesThePriceAndSelectingIsUsedByTheNextRace()
    {
        Play.NewSave("[{\"totalcoins\":1500},{}]");
        // With $1500, the first Buy pays the Rally's $1000 price and leaves $500. The second Buy,
        // on the owned car, selects it, and the next race starts with it.
        string[] s = Play.Run("wait 1", "garage", "next", "buy", "buy", "back", "pin 1", "start");
        Assert.Contains("Coins: $500", s[4]);
        Assert.Contains("Price : Purchased\n  BuyLabel: Select\n", s[4]);
        Assert.Contains("BuyLabel: Selected", s[5]);
        Assert.Contains("Player car: Rally,", s[8]);
    }

    [Fact]
    public void BuyingWithTooFewCoinsChangesNothing()
    {
        Play.NewSave("[{\"totalcoins\":999},{}]");
        string[] s = Play.Run("wait 1", "garage", "next", "buy", "wait 0");
        Assert.Contains("Coins: $999", s[5]);
        Assert.Contains("Price : 1000\n  BuyLabel: Buy\n", s[5]);
    }

    [Fact]
    public void PlayerCrossingTheGateOnTheLastLapShowsTheFinishGate()
    {
        Play.NewSave();
        string[] s = Play.Run("wait 1", "pin 1", "start", "gate");
        Assert.Contains("Gates: StartGate", s[3]);
        Assert.Contains("Gates: FinishGate", s[4]);
    }

    /// <summary>
    /// From the data, the first finish field is the race position: level 4 passes at 3 and fails at
    /// 4 as "not in top 3". The third and fourth fields are drift total and longest drift, with
    /// level 16 needing 5,000, and the fifth is speed points.
    /// </summary>
    [Theory]
    [InlineData(1, "", "1 1 0 0 0", true, "Time : 00:0")]
    [InlineData(1, "wait 60", "1 1 0 0 0", false, "complete 1 lap in 60 seconds")]
    [InlineData(4, "", "3 1 0 0 0", true, "Reward : +$400")]
    [InlineData(4, "", "4 1 0 0 0", false, "not in top 3")]
    [InlineData(7, "", "5 2 0 0 0", true, "Reward : +$700")]
    [InlineData(7, "", "1 1 0 0 0", false, "knocked out")]
    [InlineData(11, "", "8 0 0 0 0", true, "Reward : +$1100")]
    [InlineData(16, "", "5 1 5000 800 0", true, "Total Drift Points : 5,000\n     Target Drift Points : 5,000\n     Longest Drift Points : 800")]
    [InlineData(16, "", "1 1 4999 800 0", false, "Total Drift Points : 4,999")]
    [InlineData(21, "", "1 1 0 0 321", true, "Total Speed Points : 321")]
    [InlineData(21, "", "2 1 0 0 321", false, "You lost the race.")]
    [InlineData(26, "", "1 1 0 0 0", true, "Reward : +$2600")]
    [InlineData(26, "", "2 1 0 0 0", false, "You lost the race.")]
    public void EachKindOfLevelDecidesPassOrFail(int level, string wait, string results, bool pass, string details)
    {
        // Unlocking up to level 30 lets any pin be tapped; s[5] follows the finish line, an empty
        // wait still counting as one step.
        Play.NewSaveAtLevel(30);
        string[] s = Play.Run("wait 1", "pin " + level, "start", wait, "finish " + results);
        Assert.Contains(pass ? "Title: Success" : "Title: Failure", s[5]);
        Assert.Contains(details, s[5]);
        Assert.Contains(pass ? "Buttons: Continue, Back" : "Buttons: Continue (disabled), Back", s[5]);
    }

    [Fact]
    public void RewardIsPaidForEveryPassButOnlyTheHighestLevelUnlocksTheNext()
    {
        Play.NewSaveAtLevel(2);
        // Starting at level 2, replaying level 1 pays $100 but unlocks nothing. Passing level 2
        // then adds $200 for $300 and opens pin 3.
        string[] s = Play.Run("wait 1", "pin 1", "start", "finish 1 1 0 0 0", "continue", "pin 2", "start", "finish 1 1 0 0 0", "continue");
        Assert.Contains("Coins: $100", s[5]);
        Assert.Contains("Pins: 1 2", s[5]);
        Assert.DoesNotContain(" 3", s[5].Split("Pins:")[1]);
        Assert.Contains("Coins: $300", s[9]);
        Assert.Contains("Pins: 1 2 3", s[9]);
    }

    [Fact]
    public void LeavingTheResultsGoesBackToTheMapWithTheNewCoinsAndPins()
    {
        Play.NewSave();
        // After the first pass, a failed race with wait 60 leads back to the map through Back, and
        // coins stay at $100.
        string[] s = Play.Run("wait 1", "pin 1", "start", "finish 1 1 0 0 0", "continue", "wait 0", "pin 1", "start", "wait 60", "finish 1 1 0 0 0", "back");
        Assert.StartsWith("continue\ntap Continue\n[sound] Tap\n", s[5]);
        Assert.Contains("Coins: $100", s[5]);
        Assert.Contains("Pins: 1 2*", s[6]);
        Assert.Contains("Scene: LevelSelection", s[11]);
        Assert.Contains("Coins: $100", s[11]);
    }

    [Fact]
    public void TapsOnHiddenOrDisabledButtonsDoNothing()
    {
        Play.NewSave();
        // Start is hidden before a pin is chosen and pin 2 is still locked. Continue is disabled
        // after the failed race, so the scene stays Level1.
        string[] s = Play.Run("wait 1", "start", "pin 2", "pin 1", "start", "wait 60", "finish 1 1 0 0 0", "continue");
        Assert.StartsWith("start\nStart is hidden: not tapped\n", s[2]);
        Assert.StartsWith("pin 2\nPin2 is hidden: not tapped\n", s[3]);
        Assert.StartsWith("continue\nContinue is disabled: not tapped\n", s[8]);
        Assert.Contains("Scene: Level1", s[8]);
    }

    [Fact]
    public void ProgressIsKeptAcrossAQuitAndANewLaunch()
    {
        Play.NewSave("[{\"totalcoins\":1000},{}]");
        // Coins go 1000 + 100 for level 1, minus 1000 for the Rally, leaving $100; the second Run
        // is a new launch on the same data folder.
        Play.Run("wait 1", "pin 1", "start", "finish 1 1 0 0 0", "continue", "garage", "next", "buy", "buy");
        string[] s = Play.Run("wait 1", "garage", "previous");
        Assert.Contains("Coins: $100\n", s[1]);
        Assert.Contains("Pins: 1 2*", s[1]);
        Assert.Contains("Car on show: RallyModel", s[2]);
        Assert.Contains("BuyLabel: Selected", s[2]);
        Assert.Contains("Price : Purchased\n  BuyLabel: Select\n", s[3]);
    }
}
