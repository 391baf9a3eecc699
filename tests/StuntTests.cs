/*
 * Plays the five stunt scenes through Play.Stunt and host commands, where "hit" commands touch
 * named triggers with the car. A run counts as passed when the success sound plays and as failed
 * when the main camera's follow script is turned off. The tests cover the countdown, the speed
 * controls, each stunt's rule for its ending, rewards and saved progress, pause and sound, and
 * moving on to the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StuntTests : Play {
    /// <summary>
    /// A pass is read from the success sound, which is still playing when the asserts run.
    /// </summary>
    static bool Passed()
    {
        return Get<AudioSource>("SuccessSound").isPlaying;
    }

    /// <summary>
    /// A fail is read from the camera follow script being disabled; the theory checks that exactly
    /// one of the two signals holds.
    /// </summary>
    static bool Failed()
    {
        return !Get<VehicleCamera>("Main Camera").enabled;
    }

    [Fact]
    public void OnlyTheChosenLevelAndCarStandAndTheCountdownEndsInPlay()
    {
        // At 2.5 s into the 3-2-1 the text reads "1" and the state is still empty, and 0.5 s later
        // it is InGame. Only the chosen level and car are active, and car 2 stands at y 1.
        Stunt(3, 2, 2, "2.5");
        Assert.True(Shown("level 2"));
        Assert.False(Shown("level 1"));
        Assert.True(Shown("Car2"));
        Assert.False(Shown("Car1"));
        Assert.Equal(1, GameObject.Find("Car2").transform.position.y);
        Assert.True(Shown("AVGBar"));
        Assert.True(Shown("NOS"));
        Assert.Equal("1", Get<Text>("Three2OneText").text);
        Assert.Equal("", Get<GameManager>("GameManager").gameState);
        Do("wait 0.5");
        Assert.Equal("InGame", Get<GameManager>("GameManager").gameState);

        // Stunt 5 has no NOS button, while stunt 3 shows one.
        Stunt(5, 1);
        Assert.False(Shown("NOS"));
    }

    [Fact]
    public void AccelerateIdleAndNosChangeTheSpeedAndTheTimerCounts()
    {
        // VehicleControl gains 40 km/h per second up to 120, idling loses 10 per second, and NOS
        // raises the top speed to 180. After 2 s of accelerating, the timer reads 00:02.
        Stunt(1, 1);
        VehicleControl car = Get<VehicleControl>("Car1");
        Do("send UIManager Accelerate", "wait 2");
        float speed = car.speed;
        Assert.True(speed > 0);
        Assert.Equal("00:02", Get<Text>("timer").text);
        Do("send UIManager Idle", "wait 1");
        Assert.True(car.speed < speed);
        // From about 70 after idling, four seconds of accelerating hit the 120 cap, so only NOS
        // can raise the speed in the next second, to about 160.
        Do("send UIManager Accelerate", "wait 4");
        speed = car.speed;
        Do("send UIManager NOS", "wait 1");
        Assert.True(car.speed > speed);
    }

    /// <summary>
    /// Each row plays level 1 of a stunt. Stunt 1 needs the tunnel before the ending, and stunt 2
    /// fails on the blockage or a fall. Stunt 3 fails after idling to the jump end but passes after
    /// accelerating, braking and waiting 6 s. Stunt 4 needs the ring top before the ring end, and
    /// stunt 5 passes at 30 s but not at 36 s.
    /// </summary>
    [Theory]
    [InlineData(1, "hit ending Car1", false)]
    [InlineData(1, "hit tunnel Car1|hit ending Car1", true)]
    [InlineData(2, "hit blockage Car1", false)]
    [InlineData(2, "hit fall Car1", false)]
    [InlineData(2, "hit ending Car1", true)]
    [InlineData(3, "send UIManager Idle|wait 2|hit jumpend Car1|hit ending Car1", false)]
    [InlineData(3, "send UIManager Accelerate|wait 2|hit jumpend Car1|send UIManager Brake|wait 6|hit ending Car1", true)]
    [InlineData(4, "hit ringend Car1|hit ringtop Car1|hit ending Car1", false)]
    [InlineData(4, "hit ringtop Car1|hit ringend Car1|hit ending Car1", true)]
    [InlineData(5, "wait 36|hit ending Car1", false)]
    [InlineData(5, "wait 30|hit ending Car1", true)]
    public void TheEndingPassesOnlyWhenTheStuntIsDone(int scene, string commands, bool passed)
    {
        Stunt(scene, 1);
        // Splitting on '|' lets one inline string hold a whole command sequence.
        Do(commands.Split('|'));
        Assert.Equal(passed, Passed());
        Assert.Equal(!passed, Failed());
    }

    [Fact]
    public void TheAverageSpeedIsTakenFromTheStartToTheJumpEnd()
    {
        // The jump end alone leaves the average-speed timer off, and the aistart trigger turns it
        // on.
        Stunt(3, 1);
        GameManager manager = Get<GameManager>("GameManager");
        Do("hit jumpend Car1");
        Assert.False(manager.TimerStart);
        Do("hit aistart Car1");
        Assert.True(manager.TimerStart);
    }

    [Fact]
    public void SuccessPaysRecordsUnlocksAndShowsThePassPanelFailureTheFailPanel()
    {
        // Passing level 5 of stunt 4 pays 3000 coins from zero, records level 5 for scene 4 and
        // sets UnlockedScene 5. The pass panel tween starts 2 s later, hiding the gameplay UI and
        // setting the time scale to 0.
        Stunt(4, 5);
        Do("hit ringtop Car1", "hit ringend Car1", "hit ending Car1");
        Assert.Equal(3000, Pref("Coins"));
        Assert.Equal(5, Pref("Scene4Level"));
        Assert.Equal(5, Pref("UnlockedScene"));
        Do("wait 1.9");
        Assert.False(Get<TweenScale>("LevelPassPanel").enabled);
        Do("wait 0.1");
        Assert.True(Get<TweenScale>("LevelPassPanel").enabled);
        Assert.False(Shown("gameplayUIPanel"));
        Assert.Equal(0, Time.timeScale);

        // Time scale is engine-wide and stays 0 after the pass panel, so it is reset before the
        // next stunt, in which a fall shows the fail panel within 2 s.
        Time.timeScale = 1;
        Stunt(2, 1);
        Do("hit fall Car1", "wait 2");
        Assert.True(Failed());
        Assert.True(Get<TweenScale>("LevelFailPanel").enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ReplayingAnEarlierLevelKeepsTheRecordAndTheUnlockedStunts()
    {
        // Replaying level 2 keeps the record of 3, and passing level 5 raises it to 5. The saved
        // UnlockedScene of 4 stays as it is, and the two passes leave 1000 coins.
        PlayerPrefs.SetInt("Scene1Level", 3);
        PlayerPrefs.SetInt("UnlockedScene", 4);
        Stunt(1, 2);
        Do("hit tunnel Car1", "hit ending Car1");
        Assert.Equal(3, Pref("Scene1Level"));

        Stunt(1, 5);
        Do("hit tunnel Car1", "hit ending Car1");
        Assert.Equal(5, Pref("Scene1Level"));
        Assert.Equal(4, Pref("UnlockedScene"));
        Assert.Equal(1000, Pref("Coins"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsItAndTheVolumeButtonTurnsSoundOffAndOn()
    {
        Stunt(1, 1);
        // Pause sets the time scale to 0, so the waited second leaves the timer at 00:00, and the
        // pause panel tween sits at its end value.
        Do("send UIManager PauseButtonPressed", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shown("gameplayUIPanel"));
        Assert.Equal(1, Get<TweenScale>("PauseUIPanel").position);
        Assert.Equal("00:00", Get<Text>("timer").text);

        // Resume restores time, the gameplay panel and the car sound, and the volume panel tween
        // stays at 0.
        Do("send UIManager ResumeButtonPressed");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("gameplayUIPanel"));
        Assert.True(Get<AudioSource>("Car1").isPlaying);
        Assert.Equal(0, Get<TweenRotation>("Volrotatepanel").position);

        // The default of 1 in the read means a missing Sound key would fail the check, so the
        // value must really be stored as 0.
        Do("send UIManager UpButtonPressed volume");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.False(Get<AudioSource>("Car1").isPlaying);
        Do("send UIManager DownButtonPressed volume");
        Assert.Equal(1, Pref("Sound"));
    }

    [Fact]
    public void NextLevelRestartAndHome()
    {
        Stunt(1, 1);
        GameObject manager = GameObject.Find("GameManager");
        // Restart reloads scene 1 with new objects and a time scale of 1, and with sound saved off
        // the volume panel tween is enabled on load.
        Do("send UIManager UpButtonPressed volume", "send UIManager PauseButtonPressed", "send UIManager RestartButtonPressed");
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotSame(manager, GameObject.Find("GameManager"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Get<TweenRotation>("Volrotatepanel").enabled);

        // After the 3 s countdown, a pass and 2 s for the panel, NextLevel stores level 2 and
        // shows loading, and 3 s later scene 6 opens.
        Do("wait 3", "hit tunnel Car1", "hit ending Car1", "wait 2", "send UIManager NextLevel");
        Assert.Equal(2, Pref("CurrentLevel"));
        Assert.True(Shown("LoadingImg"));
        Do("wait 3");
        Assert.Equal(6, Application.loadedLevel);

        Stunt(1, 1);
        // Home from the pause menu returns to scene 0 and restores a time scale of 1.
        Do("send UIManager PauseButtonPressed", "send UIManager HomeButtonPressed");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(1, 2, 1)]
    [InlineData(5, 5, 5)]
    public void NextLevelAfterTheFifthOpensTheNextStuntUntilTheLast(int scene, int nextScene, int nextLevel)
    {
        // After level 5, NextLevel moves to level 1 of the next stunt, but after stunt 5 both stay
        // at 5. CurrentScene is one below the scene number, hence nextScene - 1.
        Stunt(scene, 5);
        Do("send UIManager NextLevel");
        Assert.Equal(nextScene - 1, Pref("CurrentScene"));
        Assert.Equal(nextLevel, Pref("CurrentLevel"));
    }
}
