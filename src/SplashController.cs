/*
 * Holds the splash screen: from Awake, a coroutine counts whole seconds until reaching duration,
 * then loads LevelSelection. For example, a duration of 2.5 waits 3 seconds, and a duration of 0
 * loads at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour
{
    public float duration;
    float currentTime;
    void Awake()
    {
        currentTime = 0;
        StartCoroutine(TimeUpdater());
    }

    IEnumerator TimeUpdater()
    {
        while(currentTime < duration)
        {
            yield return new WaitForSeconds(1);
            currentTime += 1;
        }

        SceneManager.LoadScene("LevelSelection");
    }
}
