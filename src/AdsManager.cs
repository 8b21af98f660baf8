/*
 * Keeps one persistent AdsManager that forwards ad requests to NativeMediation, passes
 * rewarded-video results to static listeners, and shares a screenshot through the Android send
 * chooser. The instance comes from the scene or, failing that, from a hidden object created on
 * demand, and Awake keeps it alive across scene loads. Sharing runs as a coroutine that captures
 * the screen, waits until the file exists, then builds and launches an Android intent carrying the
 * image and the message.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using System;
using System.Collections;
using System.IO;

public class AdsManager : MonoBehaviour
{
	private static AdsManager _instance;

    public string gameTitle;
    public string socialMessage;

    [HideInInspector]
    public bool isSignedInToPlayGames;
    public bool isFirstCrossPromo = true;

    public delegate void RewardVideoAction();
    /// <summary>
    /// Static, so listeners can subscribe without an instance; each Event method below invokes its
    /// delegate only when one is set.
    /// </summary>
    public static RewardVideoAction OnCompleteRewardVideo = null;
    public static RewardVideoAction OnFailedRewardedVideo;

    /// <summary>
    /// Lazily resolves the instance, first from an existing one in the scene, else from a new
    /// hidden GameObject; AddComponent runs Awake, which registers it again and marks it
    /// DontDestroyOnLoad.
    /// </summary>
    public static AdsManager getInstance
	{
		get
		{
			//check if instance is null
			if (_instance == null)
            {
                _instance = FindObjectOfType<AdsManager>();
				if (_instance == null) {
                    GameObject adsObject = new GameObject ();
                    adsObject.hideFlags = HideFlags.HideAndDontSave;
                    _instance = adsObject.AddComponent<AdsManager> ();
				}
			}
			return _instance;
		}
	}

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }

    void Awake ()
	{
		// The most recently woken AdsManager replaces any earlier one as the instance.
		_instance = this;		
		DontDestroyOnLoad (gameObject);
	}

    void Start()
    {
    }

    public void ShowGameOverInterstitial()
    {
        NativeMediation.getInstance.ShowInterstitialAd();
    }

     public void ShowCrosspromotionalInterstitial()
    {
        
        NativeMediation.getInstance.ShowChartboostCrossPromotionInterstitial();
    }



    public void ShowRewardedVideo()
    {
        NativeMediation.getInstance.ShowRewardedVideo();
    }

    public void OnCompleteRewardedVideoEvent()
    {
        if (OnCompleteRewardVideo != null)
        {
            OnCompleteRewardVideo();
        }
    }

    public void OnFailedRewardedVideoEvent()
    {
        if (OnFailedRewardedVideo != null)
        {
            OnFailedRewardedVideo();
        }
    }

    public void ShareScreenshot()
    {
        // A newline and a store link ending in this app's identifier are added to the message
        // before the capture starts.
        StartCoroutine(ShareScreenshotWithText(socialMessage + "\n https://play.google.com/store/apps/details?id=" + Application.identifier));

    }

    private IEnumerator ShareScreenshotWithText(string text)
    {
        string screenShotName = "MineRio" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png";
        // CaptureScreenshot is given a bare file name, which on mobile is written under
        // persistentDataPath, so this is the path the wait checks.
        string screenShotPath = Application.persistentDataPath + "/" + screenShotName;
        UnityEngine.ScreenCapture.CaptureScreenshot(screenShotName);
        // The capture is written at the end of the frame or later, so the share waits for the file.
        while (!File.Exists(screenShotPath))
        {
            yield return null;
        }
        Share(text, screenShotPath, gameTitle, string.Empty);

    }


    private void Share(string shareText, string imagePath, string url, string subject = "")
    {

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // The image is passed as a file URI built from the absolute path.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // The subject becomes the chooser title; the screenshot path always passes an empty one.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", chooser);
    }
}
