/*
 * Covers level selection (scene 6) and car selection (scene 7) starting from fresh or preset
 * prefs. It checks which stunts and levels are locked, how the popup browses levels, how Go and
 * Back move between scenes, and how cars are bought with coins or a purchase. Prefs such as
 * CurrentScene, Scene1Level and Coins are set before a load so the screens start from them. After
 * the button messages, the tests read the prefs back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : Play {
    /// <summary>
    /// Goes from the menu through the three-second loading to level selection, then picks the first
    /// stunt and waits 1.5 s for its popup, which opens on level 1.
    /// </summary>
    static void OpenTunnelStunt()
    {
        Do("send MainMenu PlayBtnPressed", "wait 3", "send LevelSelection SceneSelect 0", "wait 1.5");
    }

    [Fact]
    public void OnlyTheTunnelIsOpenAtFirstAndItsPopupBrowsesLevelsAndGoesBack()
    {
        Do("send MainMenu PlayBtnPressed", "wait 3");
        // With nothing saved, child 0 of the tunnel entry is hidden and child 0 of the leap entry
        // is shown, which is how only the tunnel is open at first.
        Assert.False(GameObject.Find("Tunnel").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(GameObject.Find("Leap").transform.GetChild(0).gameObject.activeSelf);

        // Selecting a locked stunt opens no popup.
        Do("send LevelSelection SceneSelect 1", "wait 1.5");
        Assert.False(Shown("GoNextScene"));

        Do("send LevelSelection SceneSelect 0", "wait 1.5");
        Assert.True(Shown("GoNextScene"));
        // The popup shows the first stunt's background, placed right of x 0, and level 1 is not
        // locked.
        Assert.Equal("Stunt 1", Get<RawImage>("StuntBG").texture.name);
        Assert.True(GameObject.Find("StuntBG").transform.position.x > 0);
        Assert.False(Shown("StuntLockImage"));

        // Stepping right shows tunnel level 2, which is locked because no tunnel level is recorded
        // as finished.
        Do("send LevelSelection StuntBtnRightPressed");
        Assert.Equal("Tunnel level 2", Get<RawImage>("StuntLevelImage").texture.name);
        Assert.True(Shown("StuntLockImage"));

        // The first Back closes the popup and clears the lock image but stays in scene 6, and a
        // second Back returns to menu scene 0.
        Do("send LevelSelection BackToSceneSelect");
        Assert.False(Shown("GoNextScene"));
        Assert.False(Shown("StuntLockImage"));
        Assert.Equal(6, Application.loadedLevel);
        Do("send LevelSelection BackToSceneSelect");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ALockedLevelIsRefusedAndLevelOneOpensCarSelection()
    {
        // A stale CurrentScene of 3 checks that choosing the tunnel rewrites it to 0.
        PlayerPrefs.SetInt("CurrentScene", 3);
        OpenTunnelStunt();
        // GoNextScene on locked level 2 keeps scene 6, while back on level 1 it loads scene 7 and
        // stores CurrentScene 0 and CurrentLevel 1.
        Do("send LevelSelection StuntBtnRightPressed", "send LevelSelection GoNextScene");
        Assert.Equal(6, Application.loadedLevel);

        Do("send LevelSelection StuntBtnLeftPressed", "send LevelSelection GoNextScene");
        Assert.Equal(7, Application.loadedLevel);
        Assert.Equal(0, Pref("CurrentScene"));
        Assert.Equal(1, Pref("CurrentLevel"));
    }

    [Fact]
    public void FinishedLevelsAreMarkedAndTheNextOneOpens()
    {
        // With Scene1Level 2, child 2 of the tunnel entry is shown and child 3 is not.
        PlayerPrefs.SetInt("Scene1Level", 2);
        OpenTunnelStunt();
        Assert.True(GameObject.Find("Tunnel").transform.GetChild(2).gameObject.activeSelf);
        Assert.False(GameObject.Find("Tunnel").transform.GetChild(3).gameObject.activeSelf);

        // Two steps right reach level 3, which is open, one past the record of 2. A third step
        // reaches level 4, which is locked, so going left once and pressing Go stores CurrentLevel
        // 3.
        Do("send LevelSelection StuntBtnRightPressed", "send LevelSelection StuntBtnRightPressed");
        Assert.False(Shown("StuntLockImage"));
        Do("send LevelSelection StuntBtnRightPressed");
        Assert.True(Shown("StuntLockImage"));
        Do("send LevelSelection StuntBtnLeftPressed");
        Assert.False(Shown("StuntLockImage"));
        Do("send LevelSelection GoNextScene");
        Assert.Equal(3, Pref("CurrentLevel"));
    }

    [Fact]
    public void CarsAreUnlockedWithCoinsOrAPurchaseAndGoOpensTheChosenStunt()
    {
        // 6000 coins cover car 2 but not car 3; buying car 2 leaves 1000, so it costs 5000.
        PlayerPrefs.SetInt("Coins", 6000);
        PlayerPrefs.SetInt("CurrentScene", 2);
        // Car selection opens on car 1, and one step right shows a locked car, so the unlock
        // button replaces Go.
        Do("load 7", "send CarSelection RightButtonPressed");
        Assert.True(Shown("UnlockBtn"));
        Assert.False(Shown("GoBtn"));

        // On the third car, pressing unlock with too few coins enables the no-coins popup tween.
        Do("send CarSelection RightButtonPressed", "send CarSelection UnlockBtnPressed");
        Assert.Equal("Price 3", Get<RawImage>("PriceImage").texture.name);
        Assert.True(Get<TweenScale>("NoCoinsPopup").enabled);

        Do("send CarSelection LeftButtonPressed");
        Assert.Equal("Price 2", Get<RawImage>("PriceImage").texture.name);
        // Unlock followed by yes spends the coins, stores Car2Unlocked, updates the coin text and
        // brings Go back.
        Do("send CarSelection UnlockBtnPressed", "send CarSelection UnlockYESPressed");
        Assert.Equal(1, Pref("Car2Unlocked"));
        Assert.Equal(1000, Pref("Coins"));
        Assert.Equal("1000", Get<Text>("CoinsText").text);
        Assert.True(Shown("GoBtn"));

        // Confirming a purchase unlocks nothing by itself; only the success callback with "unlock"
        // stores the unlock and shows Go.
        Do("send CarSelection RightButtonPressed", "send CarSelection PurchaseYESPressed");
        Assert.Equal(0, Pref("Car3Unlocked"));
        Get<CarSelection>("CarSelection").PurchaseSuccessful("unlock");
        Assert.Equal(1, Pref("Car4Unlocked"));
        Assert.True(Shown("GoBtn"));

        // Go loads scene 3, because CurrentScene 2 is one below the scene number, matching how
        // Stunt stores it.
        Do("send CarSelection GoBtnPressed");
        Assert.Equal(3, Pref("CurrentCar"));
        Assert.Equal(3, Application.loadedLevel);

        // Go still opens scene 3 after a fresh car selection load with the menu music object
        // destroyed.
        GameObject.Destroy(GameObject.Find("BGsound"));
        Do("load 7", "send CarSelection GoBtnPressed");
        Assert.Equal(3, Application.loadedLevel);
    }
}
