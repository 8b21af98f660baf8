/*
 * Builds the end-of-race result panel. When the object is enabled, it reads the player's
 * statistics from GameManager and picks a pass rule by the current level number. It then sets the
 * title sprite, the details text and whether the continue button can be used. On a pass it also
 * adds the level reward to the coins and advances the current level through DataManager. Levels
 * 1-3 are judged by total time, 4-6 and 21-30 by finishing rank, 7-10 by laps reached, 16-20 by
 * drift points, and 11-15 always pass. Both buttons lead through the same delayed chain: a tap
 * sound, then GotoMap after 0.167 s shows the loading object, then ShowMap after 1 s loads the
 * LevelSelection scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// All result logic runs in OnEnable, so the serialized references below must be set before the
/// panel is first activated, since OnEnable dereferences loading and the UI fields directly.
/// </summary>
public class RaceCompleteHandler : MonoBehaviour
{
    /// <summary>
    /// Target for the result heading; each decided case sets its sprite to successTitle or
    /// failureTitle.
    /// </summary>
    public Image title;
    /// <summary>
    /// The two heading sprites, chosen by whether the level's rule was met.
    /// </summary>
    public Sprite successTitle, failureTitle;
    /// <summary>
    /// Receives the result summary. On a pass it includes the reward amount; on a fail it shows the
    /// reason or the score reached.
    /// </summary>
    public Text detailsTxt;
    /// <summary>
    /// Loading overlay object: hidden each time the panel is enabled, and shown by GotoMap one
    /// second before the scene load starts.
    /// </summary>
    public GameObject loading;
    /// <summary>
    /// Made interactable only on a pass and blocked on a fail; a level number with no matching case
    /// leaves its previous state.
    /// </summary>
    public Button continueBtn;

    private void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Runs every time the panel becomes active. A passing result credits the reward and advances
    /// the level once per activation, so disabling and re-enabling the panel repeats both calls.
    /// </summary>
    void OnEnable()
    {
        // Reset first so the overlay is hidden on every activation, whatever state an earlier
        // transition left it in.
        loading.SetActive(false);

        // Unity's implicit bool test on the statistics reference. When it is null or destroyed,
        // nothing below runs, and the title, text and button keep whatever they showed before.
        if (GameManager.getInstance.playerStatistics)
        {
            // The key is "BestTime" plus the active scene name, so a scene named Track1 reads key
            // BestTimeTrack1. The value is only read here, and it is shown as stored in the
            // time-based levels 1 to 3.
            string bestTime = PlayerPrefs.GetString("BestTime" + SceneManager.GetActiveScene().name);
            // Filled only by the drift levels 16 to 20; the other cases leave these defaults
            // unused.
            float drift = 0;
            string longestDrift = string.Empty;

            // The current level number selects the rule. Any number outside 1-30 matches no case,
            // so no sprite, text, button state or reward is set for it.
            switch (GameManager.getInstance.currentLevel)
            {
                // Strict limit of 60: a total of 59.9 passes, while exactly 60 fails.
                case 1:
                    if (GameManager.getInstance.playerStatistics.GetTotalTime() < 60)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        // The displayed time is the totalRaceTime member, while the test above
                        // uses GetTotalTime(); the two are read separately from the statistics
                        // object.
                        detailsTxt.text = "Time : " + GameManager.getInstance.playerStatistics.totalRaceTime
                            + "\n Best Time : " + bestTime
                            + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        // Credit the reward, then advance the current level. Every passing branch
                        // below makes these same two calls in this order.
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        // On a fail no coins are added and the level is not advanced, so the same
                        // level number, and therefore the same rule, applies next time.
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You could not manage to complete 1 lap in 60 seconds.\n \n Time : " + GameManager.getInstance.playerStatistics.totalRaceTime
                            + "\n Best Time : " + bestTime;                        
                    }
                    break;

                case 2:
                    // The limit rises to under 100 for level 2: 99.5 passes and 100 fails.
                    if (GameManager.getInstance.playerStatistics.GetTotalTime() < 100)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Time : " + GameManager.getInstance.playerStatistics.totalRaceTime
                            + "\n Best Time : " + bestTime
                            + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        // Same reward-then-advance pair as level 1.
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You could not manage to complete 2 laps in 100 seconds.\n \n Time : " + GameManager.getInstance.playerStatistics.totalRaceTime
                            + "\n Best Time : " + bestTime;
                    }
                    break;

                case 3:
                    // Level 3 allows anything below 180; 180.0 itself fails.
                    if (GameManager.getInstance.playerStatistics.GetTotalTime() < 180)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Time : " + GameManager.getInstance.playerStatistics.totalRaceTime
                            + "\n Best Time : " + bestTime
                            + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You could not manage to complete 4 laps in 180 seconds.\n \n Time : " + GameManager.getInstance.playerStatistics.totalRaceTime
                            + "\n Best Time : " + bestTime;
                    }
                    break;

                case 4:
                    // From here the finishing rank decides. Third place or better passes, so rank
                    // 3 passes and rank 4 fails. These rank levels show neither the race time nor
                    // the best time.
                    if (GameManager.getInstance.playerStatistics.rank <= 3)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You are not in top 3 positions.\n \n";
                    }
                    break;

                case 5:
                    // A tighter cut-off for level 5: first or second passes, third fails.
                    if (GameManager.getInstance.playerStatistics.rank <= 2)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You are not in top 2 positions.\n \n";
                    }
                    break;

                case 6:
                    // Only first place passes, since the rank must be at most 1.
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You are not at 1st position.\n \n";
                    }
                    break;

                case 7:
                    // Lap-based levels: a pass needs a lap greater than 1, so lap 2 passes and lap
                    // 1 fails. The cut-off rises by one for each of levels 8 to 10.
                    if (GameManager.getInstance.playerStatistics.lap > 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        // The same knocked-out text is used for all four lap levels.
                        detailsTxt.text = "You are knocked out.\n \n";
                    }
                    break;

                case 8:
                    // Needs a lap above 2; for example, 3 passes and 2 fails.
                    if (GameManager.getInstance.playerStatistics.lap > 2)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You are knocked out.\n \n";
                    }
                    break;

                case 9:
                    // Needs a lap above 3.
                    if (GameManager.getInstance.playerStatistics.lap > 3)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You are knocked out.\n \n";
                    }
                    break;

                case 10:
                    // Needs a lap above 4, the last and highest lap threshold.
                    if (GameManager.getInstance.playerStatistics.lap > 4)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You are knocked out.\n \n";
                    }
                    break;

                // Levels 11 to 15 have no condition: reaching this panel with statistics present
                // counts as a pass and credits the reward.
                case 11:
                    continueBtn.interactable = true;
                    title.sprite = successTitle;
                    detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                    DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                    DataManager.getInstance.IncrementCurrentLevel();
                    break;

                case 12:
                    continueBtn.interactable = true;
                    title.sprite = successTitle;
                    detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                    DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                    DataManager.getInstance.IncrementCurrentLevel();
                    break;

                case 13:
                    continueBtn.interactable = true;
                    title.sprite = successTitle;
                    detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                    DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                    DataManager.getInstance.IncrementCurrentLevel();
                    break;

                case 14:
                    continueBtn.interactable = true;
                    title.sprite = successTitle;
                    detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                    DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                    DataManager.getInstance.IncrementCurrentLevel();
                    break;

                // Last of the unconditional levels; level 16 begins the drift-score rules.
                case 15:
                    continueBtn.interactable = true;
                    title.sprite = successTitle;
                    detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                    DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                    DataManager.getInstance.IncrementCurrentLevel();
                    break;

                case 16:
                    // Reads the drift totals from a DriftPointController on the same object as the
                    // statistics. GetComponent runs twice here and again in each drift case, and
                    // if the component is absent, reading its field throws a
                    // NullReferenceException.
                    drift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().totalDriftPoints;
                    // The N0 format adds group separators, drops decimals and rounds the value.
                    // For example, 12345.6 becomes 12,346 under a culture with comma grouping.
                    longestDrift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().longestDrift.ToString("N0");
                    // The target is inclusive: exactly 5000 points passes, and 4999 fails.
                    if (drift >= 5000)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        // The shown target is a separate literal formatted the same way, so it
                        // must change together with the comparison above to stay consistent.
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 5000.ToString("N0") + "\n Longest Drift Points : "
                            + longestDrift + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        // The failure text shows the score and the target, but not the longest
                        // drift.
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 5000.ToString("N0");
                    }
                    break;

                case 17:
                    drift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().totalDriftPoints;
                    longestDrift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().longestDrift.ToString("N0");
                    // The target doubles to 10000 for level 17, still inclusive.
                    if (drift >= 10000)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 10000.ToString("N0") + "\n Longest Drift Points : "
                            + longestDrift + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 10000.ToString("N0");
                    }
                    break;

                case 18:
                    drift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().totalDriftPoints;
                    longestDrift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().longestDrift.ToString("N0");
                    // Level 18 needs 20000 or more, so 19999 fails.
                    if (drift >= 20000)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 20000.ToString("N0") + "\n Longest Drift Points : "
                            + longestDrift + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 20000.ToString("N0");
                    }
                    break;

                case 19:
                    drift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().totalDriftPoints;
                    longestDrift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().longestDrift.ToString("N0");
                    // Level 19 needs at least 30000.
                    if (drift >= 30000)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 30000.ToString("N0") + "\n Longest Drift Points : "
                            + longestDrift + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 30000.ToString("N0");
                    }
                    break;

                case 20:
                    drift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().totalDriftPoints;
                    longestDrift = GameManager.getInstance.playerStatistics.GetComponent<RGSK.DriftPointController>().longestDrift.ToString("N0");
                    // The highest drift target, 50000, applies to level 20.
                    if (drift >= 50000)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 50000.ToString("N0") + "\n Longest Drift Points : "
                            + longestDrift + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "Total Drift Points : " + drift.ToString("N0") + "\n Target Drift Points : " + 50000.ToString("N0");
                    }
                    break;

                case 21:
                    // Speed-point levels: only first place passes.
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        // The speed figure comes from entry 0 of RankManager.instance.racerRanks,
                        // not from the player's statistics. The collection must hold at least one
                        // entry, or the index throws.
                        detailsTxt.text = "Total Speed Points : " + RGSK.RankManager.instance.racerRanks[0].speedRecord + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                case 22:
                    // Levels 22 to 25 repeat the level 21 rule and text exactly.
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Total Speed Points : " + RGSK.RankManager.instance.racerRanks[0].speedRecord + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                case 23:
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Total Speed Points : " + RGSK.RankManager.instance.racerRanks[0].speedRecord + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                case 24:
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Total Speed Points : " + RGSK.RankManager.instance.racerRanks[0].speedRecord + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                case 25:
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Total Speed Points : " + RGSK.RankManager.instance.racerRanks[0].speedRecord + "\n Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                case 26:
                    // Levels 26 to 30 also require first place, but on a pass they show only the
                    // reward, with no speed figure.
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        // Same lost-race text as the speed levels.
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                case 27:
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                case 28:
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                case 29:
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;

                // Level 30 is the highest number handled; any higher level falls through the
                // switch with nothing set.
                case 30:
                    if (GameManager.getInstance.playerStatistics.rank <= 1)
                    {
                        continueBtn.interactable = true;
                        title.sprite = successTitle;
                        detailsTxt.text = "Reward : +$" + GameManager.getInstance.currentLevelReward;
                        DataManager.getInstance.AddCoins(GameManager.getInstance.currentLevelReward);
                        DataManager.getInstance.IncrementCurrentLevel();
                    }
                    else
                    {
                        continueBtn.interactable = false;
                        title.sprite = failureTitle;
                        detailsTxt.text = "You lost the race.\n \n";
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Plays the Tap sound, then starts the delayed path to level selection.
    /// </summary>
    public void OnClickContinue()
    {
        RGSK.SoundManager.instance.PlaySound("Tap", true);

        // Invoke looks up GotoMap by name at runtime, so renaming that method without changing
        // this string stops the transition. The 0.167 s delay lets the tap sound start before the
        // overlay appears.
        Invoke("GotoMap", 0.167f);
    }

    /// <summary>
    /// Does exactly what OnClickContinue does, so both buttons lead to the same scene regardless of
    /// the result.
    /// </summary>
    public void OnClickBack()
    {
        RGSK.SoundManager.instance.PlaySound("Tap", true);

        // Each click schedules its own chain, so repeated clicks queue repeated GotoMap and
        // ShowMap calls.
        Invoke("GotoMap", 0.167f);
    }

    /// <summary>
    /// Second step of the transition: shows the overlay, then waits one more second before loading.
    /// </summary>
    void GotoMap()
    {
        loading.SetActive(true);

        // Also bound by name; the total delay from a click to the load request is about 1.167
        // seconds.
        Invoke("ShowMap", 1f);
    }

    /// <summary>
    /// Final step: an asynchronous load of LevelSelection, which replaces the current scene in the
    /// default single mode. The scene must be in the build list for the load to succeed.
    /// </summary>
    void ShowMap()
    {
        SceneManager.LoadSceneAsync("LevelSelection");
    }
}
