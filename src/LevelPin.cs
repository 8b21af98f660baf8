/*
 * Makes one map pin a toggle for its level's details panel and reports each toggle to
 * LevelSelectionHandler, which keeps only one panel open. When the pin is enabled, the details are
 * hidden and the pin of DataManager's current level pulses between white and green, while the
 * others stay plain white. Clicks take effect after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelPin : MonoBehaviour
{

    /// <summary>
    /// Passed to the selection handler, which subtracts one to find this pin in its array.
    /// </summary>
    public int levelIndex;
    public GameObject levelDetails;
    public LevelSelectionHandler selectionHandler;

    Image pinSprite;

    bool isDetailsVisible = false;

    /// <summary>
    /// The Image is cached here because OnEnable and the coroutine tint it.
    /// </summary>
    private void Awake()
    {
        pinSprite = GetComponent<Image>();
        GetComponent<Button>().onClick.AddListener(OnClickLevelPin);
        ShowDetails(false);
    }

    private void OnEnable()
    {
        isDetailsVisible = false;
        levelDetails.SetActive(false);
        if (levelIndex != DataManager.getInstance.GetCurrentLevel())
        {
            pinSprite.color = new Color(1, 1, 1, 1);
        }
        else
        {
            StartCoroutine(PinColorUpdater());
        }
        
    }

    private void OnDisable()
    {
        // Stopping the pulse here lets OnEnable start a fresh one from white.
        StopAllCoroutines();
    }

    /// <summary>
    /// Red and blue move by 0.1 every 0.1 seconds, down until red drops below zero and then up
    /// until it reaches 1, so one full pulse takes roughly two seconds and green stays at 1.
    /// </summary>
    IEnumerator PinColorUpdater()
    {
        bool isWhite = true;

        Color c = Color.white;
        while (true)
        {
            while (isWhite)
            {
                c.r -= 0.1f;
                c.b -= 0.1f;
                if (c.r < 0) {
                    isWhite = false;
                }
                pinSprite.color = c;
                yield return new WaitForSeconds(0.1f);
            }
            while (!isWhite)
            {
                c.r += 0.1f;
                c.b += 0.1f;
                if (c.r >= 1)
                {
                    isWhite = true;
                }
                pinSprite.color = c;
                yield return new WaitForSeconds(0.1f);

            }
        }
    }

    void Start()
    {
    }


    public void ShowDetails(bool show)
    {
        isDetailsVisible = show;
        if (show)
        {
            levelDetails.SetActive(true);
        }
        else
        {
            levelDetails.SetActive(false);
        }
    }

    void OnClickLevelPin()
    {
        // The toggle happens 0.167 seconds after the click.
        Invoke("ActivatePinDetails",0.167f);
    }

    void ActivatePinDetails()
    {
        // The flag is flipped before the handler is told, so isActivated is the panel's new state.
        isDetailsVisible = !isDetailsVisible;
        ShowDetails(isDetailsVisible);
        selectionHandler.OnSelectLevelPin(levelIndex, isDetailsVisible);
    }
}
