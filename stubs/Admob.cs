// Stand-in for the AdmobVNTIS ad plug-in: it only says that an ad is shown.
using System;
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
    public void showBanner() => Console.WriteLine("Banner shown");
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
    public void showInterstitial() => Console.WriteLine("Interstitial shown");
}
