// Stand-in for the ad services (interstitials and rewarded videos), which can't be had here. No
// ad is shown, an interstitial prints a line; a rewarded video counts as watched to its end
// unless noVideoLoaded is set.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    // Only a test sets it, to stand for a network with no video to show.
    public static bool noVideoLoaded;

    public void ShowFailedads()
    {
        Console.WriteLine("ad: interstitial would show");
    }

    public void ShowAdmobApplovinUnity()
    {
        Console.WriteLine("ad: interstitial would show");
    }

    // Calls back the screen that asked: the menu where one is loaded, else the level.
    public void ShowRewardedUnityApplovin()
    {
        if (MainMenu.Instance != null)
        {
            if (noVideoLoaded) MainMenu.Instance.rewardFail(); else MainMenu.Instance.rewardCoins();
        }
        else if (noVideoLoaded) GamePlayDesign.Instance.rewardFail();
        else GamePlayDesign.Instance.reward();
    }
}
