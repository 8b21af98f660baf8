/*
 * Keeps one object alive across scenes that passes ad requests to an Android native object and
 * passes its results back. Start creates that object, hands it the IDs set in the inspector and
 * reports the Unity version. Every call checks the object first, so calls made before Start or
 * where it was not created do nothing. The rewarded video result methods forward to AdsManager,
 * which raises the events the menus subscribe to. The region at the end passes app pause, focus,
 * destroy, quit and back key events on to the native object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeMediation : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start.
    /// </summary>
    public static NativeMediation getInstance;

    [Header("Application ID")]
    public string appId;

    [Header("Interstitial Ad")]
    public string interstitialAdUnitId;

    [Header("Rewarded Vide Ad")]
    public string rewardedAdUnitId;

    [Header("Test Device")]
    public string testDeviceId;

    [Header("Charboost")]
    public string chartboostAppId;
    public string chartboostAppSignature;

    AndroidJavaObject jo;

    string javaObjPath = "ellatec.com.nativeadmobmediation.MediationNativeManager";

    void Awake()
    {
        getInstance = this;
        // Kept across scene loads so the native object and its callbacks outlive each level.
        DontDestroyOnLoad(gameObject);
    }
    
    void Start()
    {
        // Created in Start, after Awake has set the static field.
        jo = new AndroidJavaObject(javaObjPath);
        InitializeAdmobMediation();
        SetUnityFrameWork();
    }

    public void ShowNativeToast(string msg)
    {
        if (jo != null)
        {
            jo.Call("ShowToast", msg);
        }
    }

    void InitializeAdmobMediation()
    {
        if (jo != null)
        {
            // The order of these six IDs is the order of the native method's parameters.
            jo.Call("InitializeMobileAdsSDK", appId, interstitialAdUnitId, rewardedAdUnitId,testDeviceId,chartboostAppId,chartboostAppSignature);
        }
    }

    public void ShowInterstitialAd()
    {
        if (jo != null)
        {
            jo.Call("ShowInterstitialAd");
        }
    }

    public void ShowRewardedVideo()
    {
        if (jo != null)
        {
            jo.Call("ShowRewardedVideo");
        }
    }

    //Callbacks
    public void OnCompleteRewardedVideo(string msg)
    {
        AdsManager.getInstance.OnCompleteRewardedVideoEvent();
    }

    public void OnFailedRewardedVideo(string msg)
    {
        AdsManager.getInstance.OnFailedRewardedVideoEvent();
    }

    public void SetUnityFrameWork()
    {
        if (jo != null)
        {
            jo.Call("SetUnityFramework",Application.unityVersion);
        }
        
    }

    public void ShowChartboostCrossPromotionInterstitial()
    {
        if (jo != null)
        {
            jo.Call("ShowCrossPromoInterstitial");
        }
    }

    #region ChartBoost

    public void OnStartForChartboost()
    {
        if (jo != null)
        {
            jo.Call("onStart");
        }
    }

    public void OnResumeForChartboost()
    {
        if (jo != null)
        {
            jo.Call("onResume");
        }
    }

    public void OnPauseForChartboost()
    {
        if (jo != null)
        {
            jo.Call("onPause");
        }
    }

    public void OnStopForChartboost()
    {
        if (jo != null)
        {
            jo.Call("onStop");
        }
    }

    public void OnDestroyForChartboost()
    {
        if (jo != null)
        {
            jo.Call("onDestroy");
        }
    }

    public void OnBackPressedForChartboost()
    {
        if (jo != null)
        {
            jo.Call("onBackPressed");
        }
    }

    /// <summary>
    /// Chartboost onPause is sent when the app is paused.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        // Only the pause is forwarded; resuming is handled through OnApplicationFocus.
        if (pause)
        {
            OnPauseForChartboost();
        }
    }

    /// <summary>
    /// onResume is sent when the app gains focus.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            OnResumeForChartboost();
        }
    }

    /// <summary>
    /// Destroying this object sends onStop, while quitting the app sends onDestroy.
    /// </summary>
    void OnDestroy()
    {
        OnStopForChartboost();
    }

    void OnApplicationQuit()
    {
        OnDestroyForChartboost();
    }

    void Update()
    {
        // On Android the back button is reported as Escape, so this forwards back presses.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            OnBackPressedForChartboost();
        }
    }
    #endregion

}
