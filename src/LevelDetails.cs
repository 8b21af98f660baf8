/*
 * Fills a level's reward and difficulty labels from inspector values once at start;
 * LevelSelectionHandler reads levelReward when a mission starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDetails : MonoBehaviour {
    public int levelReward;
    public DIFFICULTY levelDifficulty;
    public Text reward,difficulty;
    void Start () {
        reward.text = "Reward : $" + levelReward;
        difficulty.text = "Difficulty : " + levelDifficulty;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
