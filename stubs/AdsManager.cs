// Stand-in for the ad mediation manager: each call prints one line that it was called. No ad is
// shown.
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    static void Called([CallerMemberName] string call = "") => Debug.Log("Ads: " + call);

    public void nativeadddestroy() => Called();
    public void Nativealargedestroy() => Called();
    public void HideBanner() => Called();
    public void nativeaddLarge() => Called();
    public void ShowBannerAtTop() => Called();
    public void ShowAppLovinStartapp() => Called();
    public void ShowInterstitial() => Called();
    public void LevelComplete() => Called();
    public void LevelFail() => Called();
    public void LevelPause() => Called();
}
