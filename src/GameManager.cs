/*
 * Runs one level of a stunt scene. On wake it keeps only the saved level and the saved car active,
 * puts the car at the START marker and runs a 3-2-1 countdown before timing begins. Start then
 * reads the names of the level's child objects to learn how many rings and tunnels must be passed
 * and whether an average speed or a lap time is required. While the level runs, FixedUpdate shows
 * the elapsed time and Update integrates distance for the average speed. Trigger scripts call the
 * Check and Passed methods, and CheckEnd decides success or failure; success awards coins and
 * saves progress, and either result shows a popup two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GssAdSdk;

public class GameManager : MonoBehaviour {

    //The five levels of this stunt scene
    GameObject[] Levels;

    /// <summary>
    /// 1-based level number; Levels[current_Level - 1] is the only level left active.
    /// </summary>
    public int current_Level;//starting level of the game

    //The car chosen in car selection
    public int CarNumber;
    [HideInInspector]
    public GameObject[] Cars;

    private GameObject Car;
    private GameObject StartPosition;

    /// <summary>
    /// Counts down as RingPassed is called; CheckEnd needs it at zero or below.
    /// </summary>
    private int RingCount;//Number of rings in the level
    private int TunnelCount;//Number of Tunnels in the level

    private bool ShouldGetAVG;
    /// <summary>
    /// Required average speed parsed from an AVG-named child; CheckAVGSpeed compares against it.
    /// </summary>
    private float reqspeed;
    /// <summary>
    /// Gates the distance and time accumulation in Update; set by GameStart and cleared by
    /// CheckAVGSpeed.
    /// </summary>
    public bool TimerStart;

    /// <summary>
    /// Gates the lap clock in FixedUpdate; set when the countdown ends and cleared by CheckLapEnd.
    /// </summary>
    public bool LapTimeCheck=false;

    /// <summary>
    /// Required lap time parsed from a Lap-named child as separate minutes and seconds.
    /// </summary>
    private float reqMin;
    private float reqSec;

    //GameEnd PopUps
    private GameObject LevelPassPanel;
    private GameObject LevelFailPanel;
    private bool levelPass;
    

    //Timer&Speed Display
    public GameObject timer;
    /// <summary>
    /// Elapsed seconds since the countdown ended, advanced in FixedUpdate.
    /// </summary>
    float levelTime;
    

    //Display averagespeed
    public GameObject averageSpeed;
    /// <summary>
    /// timeInHours is the last frame's duration in hours, totalDistance is speed integrated over
    /// those frames and levelTimeInHours is their sum, so their ratio is the average speed.
    /// </summary>
    float timeInHours;
    float totalDistance = 0;
    float levelTimeInHours = 0;

    public float AverageSpeed = 1;
    int currentNumberForAVGspeed = 1;

    public GameObject NOSButton;

    private float roundedTimer;
    private float displaySeconds;
    private float displayMinutes;

    /// <summary>
    /// Zero-padded clock fields written by FixedUpdate and parsed back by CheckLapEnd.
    /// </summary>
    string min = string.Empty;
    string sec = string.Empty;

    string Current;

    /// <summary>
    /// Both start true, so a level without AVG or Lap children passes these checks; LevelMaker
    /// clears each one only when its requirement is present.
    /// </summary>
    private bool AVGSpeedPassed = true;
    private bool LapTimePassed = true;

    public GameObject Three2OneText;
    /// <summary>
    /// Next countdown digit to show; Three2OneStart shows it and then decrements it.
    /// </summary>
    int _321Current = 3;
    public Texture[] _321Images;

    public string gameState=string.Empty;

    public GameObject AVGBar;

    bool brakeOn=true;

    void Awake() {

        #region GameMaker 
        Cars = new GameObject[4];
        Levels = new GameObject[5];

        //Determines current level
        current_Level = PlayerPrefs.GetInt("CurrentLevel", 1);
        //Determines Car
        CarNumber = PlayerPrefs.GetInt("CurrentCar");

        //Grouping various Levels in scene 
        for (int i = 1; i <= 5; i++)
        {
            // All five levels are found before any is deactivated, because GameObject.Find does
            // not return inactive objects.
            Levels[i - 1] = GameObject.Find("level " + i);
        }

        for (int i = 0; i < 5; i++)
        {
            if (i != current_Level - 1)
            {
                Levels[i].SetActive(false);
            }
        }
        //End of Grouping of Levels

        //Find all cars in the scene and deactivate all but the selected one
        for (int i = 1; i <= 4; i++)
        {

            // Cars are named Car1 to Car4 and CarNumber is 1-based, matching Cars[CarNumber - 1]
            // below.
            Cars[i - 1] = GameObject.Find("Car" + i);
            if (CarNumber != i)
                Cars[i - 1].SetActive(false);
        }
        #endregion

        StartPosition = GameObject.Find("START");
        Car = Cars[CarNumber - 1];

        // Lifted one unit above the marker; only the yaw is taken from START, and the car keeps
        // its own pitch and roll.
        Car.transform.position = new Vector3(StartPosition.transform.position.x,StartPosition.transform.position.y+1,StartPosition.transform.position.z);

        Car.transform.rotation = Quaternion.Euler(Car.transform.rotation.eulerAngles.x,StartPosition.transform.rotation.eulerAngles.y,Car.transform.rotation.eulerAngles.z);

        LevelPassPanel = GameObject.Find("LevelPassPanel");
        LevelFailPanel = GameObject.Find("LevelFailPanel");

        NOSButton = GameObject.Find("NOS");

        TimerStart = false;

        // Timing cannot begin until the countdown finishes, about three seconds of scaled time
        // after load.
        Three2OneStart();
    }

    // Use this for initialization
    void Start()
    {
        // LevelMaker runs in Start, after Awake has filled Levels and picked Car.
        LevelMaker();
    }

    /// <summary>
    /// Each pass shows one digit for half a second and shrinks it for half a second, then Change2
    /// either repeats or starts the game: 3, 2, 1, then GameStart about three seconds in.
    /// </summary>
    public void Three2OneStart() {

        Three2OneText.GetComponent<Text>().text = _321Current.ToString();
        Three2OneText.GetComponent<TweenScale>().PlayForward();
        _321Current--;
        StartCoroutine("Change321");
    }

    IEnumerator Change321() {
        yield return new WaitForSeconds(0.5f);
        Three2OneText.GetComponent<TweenScale>().PlayReverse();
        StartCoroutine("Change2");
    }

    IEnumerator Change2() {
        yield return new WaitForSeconds(0.5f);
        if (_321Current < 1)
        {
            GameStart();
        }
        else {
            Three2OneStart();
        }
    }
    /// <summary>
    /// Starts the lap clock and the average-speed integration on the same frame.
    /// </summary>
    private void GameStart() {
        LapTimeCheck = true;
        TimerStart = true;
        gameState = "InGame";
    }

    void LevelMaker()
    {
        // Only direct children of the active level are scanned; one name can match several rules,
        // because the AVG, Lap and Boost checks use Contains.
        foreach (Transform child in Levels[current_Level - 1].transform)
        {

            if (child.name == "road ring")
            {
                RingCount++;
            }
            if (child.name.Contains("AVG"))
            {
                ShouldGetAVG = true;
                AVGSpeedPassed = false;
                AVGBar.SetActive (true);
                // The text after the colon is the speed, e.g. a child named AVG:80 gives reqspeed
                // 80 and also sets the car's speed to 80.
                string s = child.name.Split(':')[1];
                reqspeed = float.Parse(s);
                Car.GetComponent<VehicleControl>().speed = float.Parse(s);
                print ("REQSPEED " + reqspeed);
            }
            if (child.name == "tunnel")
            {
                TunnelCount++;
            }

            if (child.name.Contains("Lap"))
            {
                LapTimePassed = false;
                // The part after the colon is minutes.seconds, e.g. Lap:1.30 gives reqMin 1 and
                // reqSec 30, which is a 90-second limit in CheckLapEnd.
                string time = child.name.Split(':')[1];

                reqMin = float.Parse(time.Split('.')[0]);
                reqSec = float.Parse(time.Split('.')[1]);
            }

            if (child.name.Contains("Boost"))
            {
                NOSButton.SetActive(false);
            }

        }
        print("Ring Count" + RingCount);
        print("Tunnel Count " + TunnelCount);
        print("Required Time :" + reqMin + ":" + reqSec);
    }

    void FixedUpdate()
    {
        if (LapTimeCheck)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this advances by
            // one physics step per call.
            levelTime += Time.deltaTime;

            // RoundToInt yields an int, so dividing by 60 is integer division and Floor changes
            // nothing. Example: 125.4 s gives 2 minutes and 5 seconds, shown as 02:05.
            float minutes = Mathf.Floor(Mathf.RoundToInt(levelTime) / 60);
            float seconds = Mathf.RoundToInt(levelTime % 60);

            if (minutes < 10)
            {
                min = "0" + minutes.ToString();
            }
            else
            {
                min = minutes.ToString();
            }

            if (seconds < 10)
            {
                sec = "0" + seconds.ToString();
            }
            else
            {
                sec = seconds.ToString();
            }
            // levelTime % 60 can round up to 60 (e.g. 59.6 s); the minute part already counts this
            // as 1 because it rounds the whole time, so the display reads 01:00.
            if (seconds == 60)
            {
                sec = "00";
            }

            timer.GetComponent<Text>().text = min + ":" + sec;
        }
    }

    void Update()
    {

        if (TimerStart)
        {
            // Smoothed frame time converted to hours; distance is speed times hours, so the shown
            // average is in the car's speed units.
            timeInHours = Time.smoothDeltaTime / 60 / 60;
            totalDistance += Car.GetComponent<VehicleControl>().speed * timeInHours;
            levelTimeInHours += timeInHours;

            averageSpeed.GetComponent<Text>().text = Mathf.Round(totalDistance / levelTimeInHours).ToString();

        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            print("AVG SPEED "+AverageSpeed);
        }
    }

    /// <summary>
    /// Called from the end trigger of an average-speed run; it freezes the accumulation and only
    /// ever sets the flag to true, so a miss leaves AVGSpeedPassed as LevelMaker set it.
    /// </summary>
    public void CheckAVGSpeed() {
        TimerStart = false;

        AverageSpeed = (totalDistance / levelTimeInHours);
        print(reqspeed+" :::::: "+AverageSpeed);
        if (AverageSpeed >= reqspeed)
        {

            AVGSpeedPassed = true;


        }
    }

    public void CheckLapEnd() {
        LapTimeCheck = false;

        print("SECONDS" + float.Parse(sec));

        // Uses the displayed whole-second time rather than levelTime, e.g. a shown 01:29 is 89 s
        // against a 1.30 limit of 90 s, which passes; a tie also passes.
        if (float.Parse(min) * 60 + float.Parse(sec) <= reqMin * 60 + reqSec) {
            print("CHECKINSIDE");
            LapTimePassed = true;
        }
    
    }


    public void RingPassed() {
        RingCount--;
    }

    public void TunnelPassed() {
        TunnelCount--;
    }



    /// <summary>
    /// Success needs every ring and tunnel passed plus both the speed and lap flags; any shortfall
    /// goes to LevelFailed.
    /// </summary>
    public void CheckEnd() {
        print("Final Ring: "+RingCount+ "Final Tunnel :"+TunnelCount);
        if (RingCount <= 0 && AVGSpeedPassed && TunnelCount <= 0 && LapTimePassed)
        {
            LevelSuccess();
        }
        else {
            LevelFailed();
        }
    }

    private void LevelSuccess() {

        print("Level Success");
        GameObject.Find("SuccessSound").GetComponent<AudioSource>().Play();

        // The coin reward depends on the scene index saved by level selection; an unknown index
        // gives nothing.
        switch (PlayerPrefs.GetInt("CurrentScene"))
        { 
            case 0:
                //Tunnel
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
                break;
            case 1:
                //Leap
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
                break;
            case 2:
                //Jump
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 2000);
                break;
            case 3:
                //360
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 3000);
                break;
            case 4:
                //Time
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 4000);
                break;
            default:
                break;
        }

        print("CURR LEVEL " + PlayerPrefs.GetInt("CurrentLevel") + "SCENE LEVEL " + PlayerPrefs.GetInt("Scene" + (PlayerPrefs.GetInt("CurrentScene") + 1) + "Level"));
        
        // Key SceneNLevel, with N = CurrentScene + 1, holds the highest completed level of that
        // scene. It rises only when this level is higher and stays capped at 5. Example: scene
        // index 1, stored 2, current level 3 saves 3.
        if ((PlayerPrefs.GetInt("Scene" + (PlayerPrefs.GetInt("CurrentScene") + 1) + "Level") + 1) <= 5 && (PlayerPrefs.GetInt("CurrentLevel") > PlayerPrefs.GetInt("Scene" + (PlayerPrefs.GetInt("CurrentScene") + 1) + "Level")))
        {
            PlayerPrefs.SetInt("Scene" + (PlayerPrefs.GetInt("CurrentScene") + 1) + "Level", PlayerPrefs.GetInt("CurrentLevel"));
        }

        // Finishing level 5 unlocks the next scene, e.g. scene index 0 with UnlockedScene 1 sets
        // it to 2, which makes scene index 1 selectable.
        if ((PlayerPrefs.GetInt("UnlockedScene") + 1) <= 5 && (PlayerPrefs.GetInt("CurrentLevel")) == 5 && (PlayerPrefs.GetInt("CurrentScene") + 2) > PlayerPrefs.GetInt("UnlockedScene"))
        {
            PlayerPrefs.SetInt("UnlockedScene", (PlayerPrefs.GetInt("CurrentScene") + 2));
        }

        StartCoroutine("ShowSuccessPop");

    }

    public void LevelFailed()
    {

        print("Level Failed");

        GameObject.Find("Main Camera").GetComponent<VehicleCamera>().enabled = false;

        StartCoroutine("ShowFailPopup");


    }

    IEnumerator ShowSuccessPop() {
        // WaitForSeconds uses scaled time, so this delay must come before timeScale is set to 0
        // below, which pauses the game behind the popup.
        yield return new WaitForSeconds(2);
        LevelPassPanel.GetComponent<TweenScale>().PlayForward();
        GameObject.Find("UIManager").GetComponent<UIManager>().DisableGamePlayUI();


        Time.timeScale = 0;
        levelPass = true;
        Car.GetComponent<AudioSource>().Stop();
        GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
    }


    IEnumerator ShowFailPopup() {
        yield return new WaitForSeconds(2);
        LevelFailPanel.GetComponent<TweenScale>().PlayForward();
        GameObject.Find("UIManager").GetComponent<UIManager>().DisableGamePlayUI();
        Time.timeScale = 0;
        GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
    }
}
