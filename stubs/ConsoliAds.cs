// Plain stand-in for the ConsoliAds ad mediation SDK: each call is a log line; no ad is shown.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public void ShowInterstitial(int sceneIndex) => Debug.Log("ConsoliAds: interstitial " + sceneIndex + " (no ad shown)");
    public void HideBanner() => Debug.Log("ConsoliAds: banner hidden");
}
