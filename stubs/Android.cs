// Stand-ins for the Java side of the Android plug-ins, which can't run here: the ad mediation
// plug-in (no ad service is reached; ads are printed and a rewarded video counts as played), and
// the phone's share intent, chooser and activity (the share sheet is printed). Reached from the
// scripts through AndroidJavaObject and AndroidJavaClass by the class's simple name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JavaStandIns
{
    public class MediationNativeManager
    {
        // The object that the plug-in reports back to by UnitySendMessage.
        const string CallbackObject = "NativeMediation";
        string[] ids;
        string framework;

        void Print(string text) => Console.WriteLine("[ad plug-in] " + text);

        void Show(string ad)
        {
            Print(ids == null ? "not initialised, no " + ad : "shows " + ad + " on " + framework);
        }

        public void InitializeMobileAdsSDK(string appId, string interstitialAdUnitId, string rewardedAdUnitId, string testDeviceId, string chartboostAppId, string chartboostAppSignature)
        {
            ids = new[] { appId, interstitialAdUnitId, rewardedAdUnitId, testDeviceId, chartboostAppId, chartboostAppSignature };
            Print("initialised with " + string.Join(", ", ids));
        }

        public void SetUnityFramework(string version)
        {
            framework = "Unity " + version;
            Print("framework " + framework);
        }

        public void ShowInterstitialAd() => Show("game-over interstitial");

        public void ShowCrossPromoInterstitial() => Show("cross-promotion interstitial");

        public void ShowRewardedVideo()
        {
            Show("rewarded video");
            if (ids != null)
            {
                Print("rewarded video completed");
                UnityPlayer.UnitySendMessage(CallbackObject, "OnCompleteRewardedVideo", "");
            }
        }

        public void ShowToast(string message) => Print("toast: " + message);

        public void onStart() => Print("onStart");

        public void onResume() => Print("onResume");

        public void onPause() => Print("onPause");

        public void onStop() => Print("onStop");

        public void onDestroy() => Print("onDestroy");

        public void onBackPressed() => Print("onBackPressed");
    }

    public class Intent
    {
        public static readonly string ACTION_SEND = "android.intent.action.SEND";
        public static readonly string EXTRA_STREAM = "android.intent.extra.STREAM";
        public static readonly string EXTRA_TEXT = "android.intent.extra.TEXT";
        internal string action, type, title;
        internal Intent target;
        internal readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent setAction(string value)
        {
            action = value;
            return this;
        }

        public Intent putExtra(string key, object value)
        {
            extras[key] = value;
            return this;
        }

        public Intent setType(string value)
        {
            type = value;
            return this;
        }

        public static Intent createChooser(Intent target, string title) => new Intent { action = "android.intent.action.CHOOSER", target = target, title = title };
    }

    public class Uri
    {
        string text;

        public static Uri parse(string text) => new Uri { text = text };

        public override string ToString() => text;
    }

    public class Activity
    {
        /// <summary>A chooser opens the share sheet with what its intent carries.</summary>
        public void startActivity(Intent intent)
        {
            Intent shared = intent.target ?? intent;
            shared.extras.TryGetValue(Intent.EXTRA_STREAM, out object image);
            shared.extras.TryGetValue(Intent.EXTRA_TEXT, out object text);
            Console.WriteLine("[share sheet] title \"" + intent.title + "\", " + shared.action + " " + shared.type + ", image " + image + ", text: " + text);
        }
    }

    public class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();

        /// <summary>Delivers a plug-in's message to the named object, as the player does on a phone.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null)
            {
                target.SendMessage(methodName, message);
            }
        }
    }
}
