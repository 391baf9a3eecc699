/*
 * Drives the main menu through host commands and checks what a player sees and hears: the splash
 * tap sequence, ad setup at menu start, the Play, Rate and More Games buttons, and music that
 * carries into later scenes. Each test starts from the state the Play constructor leaves, which is
 * menu scene 0 loaded with empty prefs. Time only advances through "wait" commands, so the
 * asserted timings are the delays the menu scripts use.
 */
using System;
using System.IO;
using ChartboostSDK;
using GssAdSdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {
    [Fact]
    public void SplashCarAtTheTopBlacksTheScreenAndATapAfterMoveEndSlidesTheButtonsIn()
    {
        // Hitting the splash car's top collider and waiting 0.4 s hides the car, shows the black
        // overlay, starts the music and enables every position tween on the logo.
        Do("hit Car ColliderTop", "wait 0.4");
        Assert.False(Shown("Car"));
        Assert.True(Shown("blackImage"));
        Assert.True(Get<AudioSource>("BGsound").isPlaying);
        Assert.All(GameObject.Find("Logo").GetComponents<TweenPosition>(), t => Assert.True(t.enabled));

        // Before the menu gets MoveEnd, a tap leaves the play button tween at 0, so the buttons
        // cannot slide in early.
        Do("key Mouse0", "wait 1");
        Assert.Equal(0, Get<TweenPosition>("PlayBtn").position);

        // After MoveEnd and 1.1 s, a tap fades the black image to alpha 0 at once, starts the
        // spline mover, hides the tap text and brings all three button tweens to their end value
        // 1.
        Do("send MainMenu MoveEnd", "wait 1.1", "key Mouse0", "wait 1");
        Assert.Equal(0, Get<RawImage>("blackImage").alpha);
        Assert.True(Get<SWS.splineMove>("MoveOBJ").enabled);
        Assert.False(Shown("tapText"));
        foreach (string button in new[] { "PlayBtn", "RateBtn", "MoreBtn" })
            Assert.Equal(1, Get<TweenPosition>(button).position);
    }

    [Fact]
    public void MenuStartInitialisesTheAdsAndShowsACachedChartboostAdOnce()
    {
        // Any interstitial cached by the constructor's menu load is consumed first, so the checks
        // below start with none cached.
        if (Chartboost.hasInterstitial(CBLocation.Default))
            Chartboost.showInterstitial(CBLocation.Default);
        // Clearing the flag lets the reload prove that menu start sets it again.
        TenlogixAds.tenlogixAdsSdk_initialized = false;
        Do("load 0");
        Assert.True(TenlogixAds.tenlogixAdsSdk_initialized);

        // The timings trace one cache and one show: 0.1 s after load an ad is cached, at 0.5 s it
        // has been shown, and at 1 s none is cached again.
        Do("wait 0.1");
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
        Do("wait 0.4");
        Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
        Do("wait 0.5");
        Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
    }

    [Fact]
    public void PlayShowsLoadingAndOpensLevelSelectionAfterThreeSeconds()
    {
        // The loading image appears at once, but the scene stays 0 at 2.9 s and becomes 6 at 3.0
        // s, so the delay is three seconds.
        Do("send MainMenu PlayBtnPressed");
        Assert.True(Shown("LoadingImg"));
        Do("wait 2.9");
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.1");
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void RateAndMoreGamesOpenTheStore()
    {
        // Console output is captured because opening a store page shows up as a printed "opens"
        // line, one per button.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Do("send MainMenu RateBtnPressed", "send MainMenu MoreGamesBtnPressed");
        Assert.Contains("opens https://play.google.com/store/apps/details?id=com.example.carstunts", output.ToString());
        Assert.Contains("opens https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
    }

    [Fact]
    public void MusicSurvivesSceneLoadsAndARotorTurnsEachFrame()
    {
        // The menu's music object is kept by reference so the test can show the same object, not a
        // copy, still exists after the level selection load.
        GameObject music = GameObject.Find("BGsound");
        Do("send MainMenu PlayBtnPressed", "wait 3");
        Assert.Same(music, GameObject.Find("BGsound"));
        Assert.True(music.GetComponent<AudioSource>().isPlaying);

        // The rotor in stunt 1 turns 200 degrees about x per frame and wraps at 360, so 300
        // becomes 140.
        Stunt(1, 1);
        Transform rotor = GameObject.Find("rotor").transform;
        float angle = rotor.rotation.eulerAngles.x;
        PlayerLoop.Frame();
        Assert.Equal((angle + 200) % 360, rotor.rotation.eulerAngles.x);
    }
}
