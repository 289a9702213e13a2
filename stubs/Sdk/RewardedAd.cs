// Stand-in for the rewarded video ad service: the ad plays for a few seconds of game time, then the
// callback hears that it was watched to the end.
using System;

public static class RewardedAd
{
    public const float Length = 5f;

    public static void Show(Action<bool> onFinished)
    {
        SdkTimer.Print("[ad] rewarded video plays");
        SdkTimer.After(Length, () =>
        {
            SdkTimer.Print("[ad] rewarded video finished");
            onFinished(true);
        });
    }
}
