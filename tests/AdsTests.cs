/*
 * Checks the ad and share hooks by feeding command lines to Play.Run on a fresh save and reading
 * the printed screens, where index 0 is the launch output and index i follows the i-th line. The
 * tests cover rewarded-video coins, which interstitial a map load shows, the calls the ad plug-in
 * receives over the app's life, and the screenshot share.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void ACompletedVideoAddsExactly1000CoinsOnceFromTheMapAndTheGarage()
    {
        Play.NewSave();
        // The race in between fails, since wait 60 uses up level 1's 60-second lap, and pays
        // nothing. Coins therefore read $1000 after the map video, $2000 after the garage video
        // and $3000 after the last one.
        string[] s = Play.Run("wait 1", "video", "garage", "video", "back", "pin 1", "start", "wait 60", "finish 1 1 0 0 0", "back", "video");
        Assert.Contains("Coins: $1000", s[2]);
        Assert.Contains("Coins: $2000", s[4]);
        Assert.Contains("Coins: $3000", s[11]);
    }

    [Fact]
    public void FirstMapLoadShowsTheCrossPromotionAndLaterLoadsTheGameOverInterstitialAndTapsSound()
    {
        Play.NewSave();
        // s[1] is the first map load after launch, and s[7] is the map reached again through
        // Continue after a race.
        string[] s = Play.Run("wait 1", "garage", "back", "pin 1", "start", "finish 1 1 0 0 0", "continue");
        Assert.Contains("shows cross-promotion interstitial", s[1]);
        Assert.DoesNotContain("game-over", s[1]);
        Assert.Contains("[sound] Tap", s[2]);
        Assert.Contains("[sound] Tap", s[3]);
        Assert.Contains("shows game-over interstitial", s[7]);
        Assert.DoesNotContain("cross-promotion", s[7]);
    }

    [Fact]
    public void PlugInGetsTheIdsTheEngineVersionAndTheLifecycle()
    {
        Play.NewSave();
        string[] s = Play.Run("pause", "resume", "escape");
        Assert.Contains("initialised with example-app-id, example-interstitial-id, example-rewarded-id, example-test-device, example-chartboost-id, example-chartboost-signature\n"
            + "[ad plug-in] framework Unity " + Application.unityVersion, s[0]);
        Assert.Contains("[ad plug-in] onPause", s[1]);
        Assert.Contains("[ad plug-in] onResume", s[2]);
        Assert.Contains("[ad plug-in] onBackPressed", s[3]);
        // Escape on the map quits, and the log ends with onDestroy followed by onStop.
        Assert.EndsWith("quit\n[ad plug-in] onDestroy\n[ad plug-in] onStop\n", s[3]);

        // A separate scene holding only the mediation component checks the toast path apart from
        // the game, with one frame run before the toast call.
        Engine.RegisterScene("Toast", () => new GameObject("NativeMediation").AddComponent<NativeMediation>());
        Assert.Contains("[ad plug-in] toast: Saved", Play.Printed(() =>
        {
            Engine.Launch("Toast");
            Engine.Frame();
            NativeMediation.getInstance.ShowNativeToast("Saved");
            Engine.Quit();
        }));
    }

    [Fact]
    public void ShareSendsTheScreenshotWithTheMessageAndTheStoreLink()
    {
        Play.NewSave();
        string[] s = Play.Run("wait 1", "share");
        string image = Regex.Match(s[2], @"\[screenshot\] (\S+\.png)").Groups[1].Value;
        Assert.True(File.Exists(image));
        Assert.StartsWith(Application.persistentDataPath, image);
        // The share waits for the capture, which is written at the end of the frame.
        Assert.True(s[2].IndexOf("[screenshot]") < s[2].IndexOf("[share sheet]"));
        Assert.Contains("android.intent.action.SEND image/png, image file://" + image + ", text: I am racing through 30 levels. Race me!\n"
            + " https://play.google.com/store/apps/details?id=" + Application.identifier, s[2]);
    }
}
