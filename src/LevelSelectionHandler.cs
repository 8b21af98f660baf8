/*
 * Runs the level map: it shows the unlocked level pins, lets one be selected, records it and the
 * reward for the chosen mission in GameManager, and loads that level's scene. The pins call
 * OnSelectLevelPin, which closes the other panels and moves the selected pin under emptyPanel so
 * it draws above its siblings. The start button appears only while a pin is selected. Like the
 * garage, while enabled it grants coins for completed rewarded videos and can switch to the garage
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionHandler : MonoBehaviour
{
    public GameObject garage,map,loading;
    public LevelPin[] allLevels;
    public GameObject startButton;
    public RectTransform emptyPanel;
    public Text totalCoinsTxt;
    /// <summary>
    /// One-based level number from the last pin toggle, used for the scene name and the reward
    /// lookup.
    /// </summary>
    int selectedLevel;
    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        totalCoinsTxt.text = "$" + DataManager.getInstance.GetTotalCoins();
        loading.SetActive(false);
        int currentLevel = DataManager.getInstance.GetCurrentLevel();
        // Only pins below the saved current level are shown, so with currentLevel 3 the pins at
        // indices 0, 1 and 2 appear.
        for (int i = 0; i < allLevels.Length; i++)
        {
            if (i < currentLevel)
            {
                allLevels[i].gameObject.SetActive(true);
            }
            else
            {
                allLevels[i].gameObject.SetActive(false);
            }
        }
        // Hidden until a pin is selected, since selectedLevel has no value before that.
        startButton.SetActive(false);

        AdsManager.OnCompleteRewardVideo += OnCompleteRewardedVideoAd;
        AdsManager.OnFailedRewardedVideo += OnCancelRewardedVideoAd;
    }

    private void OnDisable()
    {
        AdsManager.OnCompleteRewardVideo -= OnCompleteRewardedVideoAd;
        AdsManager.OnFailedRewardedVideo -= OnCancelRewardedVideoAd;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnSelectLevelPin(int selectedIndex,bool isActivated)
    {
        int index = selectedIndex-1;
        // All pins go back under this object first, undoing any earlier move into emptyPanel.
        for (int i = 0; i < allLevels.Length; i++)
        {
            if (index != i)
            {
                allLevels[i].ShowDetails(false);
            }
            allLevels[i].GetComponent<RectTransform>().SetParent(transform);
        }

        // Detaching and reattaching makes emptyPanel the last child, and uGUI draws later children
        // over earlier ones.
        emptyPanel.SetParent(null);
        emptyPanel.SetParent(transform);

        selectedLevel = selectedIndex;
        if (isActivated)
        {
            startButton.SetActive(true);
            // Putting the selected pin inside emptyPanel brings it and its details panel to the
            // front.
            allLevels[index].GetComponent<RectTransform>().SetParent(emptyPanel);
        }
        else
        {
            startButton.SetActive(false);
            allLevels[index].GetComponent<RectTransform>().SetParent(transform);
        }
    }

    public void OnClickStartMission()
    {
        GameManager.getInstance.currentLevel = selectedLevel;
        // The reward is read from the selected pin's LevelDetails; selectedLevel is one-based, so
        // the array index is one lower.
        GameManager.getInstance.currentLevelReward = allLevels[selectedLevel - 1].levelDetails.GetComponent<LevelDetails>().levelReward;
        Invoke("StartSelectedMission", 0.167f);
    }

    void StartSelectedMission()
    {
        loading.SetActive(true);
        // Level number 2 loads the scene named "Level2".
        string sceneName = "Level" + selectedLevel;
        SceneManager.LoadSceneAsync(sceneName);
    }

    public void OnClickGarage()
    {
        Invoke("OpenGarage", 0.167f);
    }

    /// <summary>
    /// Switches from the map panel to the garage panel.
    /// </summary>
    void OpenGarage()
    {
        map.SetActive(false);
        garage.SetActive(true);
    }

    public void OnClickWatchVideo()
    {
        AdsManager.getInstance.ShowRewardedVideo();
    }

    void OnCompleteRewardedVideoAd()
    {
        // Adds the same 1000-coin reward as the garage screen and refreshes the label.
        DataManager.getInstance.AddCoins(1000);
        totalCoinsTxt.text = "$" + DataManager.getInstance.GetTotalCoins();
    }

    void OnCancelRewardedVideoAd()
    {

    }
}
