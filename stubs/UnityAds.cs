// Stand-in for the Unity Ads behaviour on the scene's UnityAds object: it prints the video it is asked for.
using System;
using UnityEngine;

public class UnityAds : MonoBehaviour {
    void ShowUnityVideo()
    {
        Console.WriteLine("[ads] Unity video");
    }
}
