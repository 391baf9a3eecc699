/*
 * Drives the level-selection menu: a row of five scene cards, of which only the first
 * UnlockedScene can be opened, and a panel where the player steps through levels 1 to 5 of the
 * chosen scene. Progress comes from saved prefs, where SceneNLevel is the highest completed level
 * of scene N, and a level is playable when it is at most one above that. Picking a scene slides
 * the other cards away and the panel in; back reverses this or leaves to scene 0. GoNextScene
 * saves CurrentScene and CurrentLevel and then loads scene 7.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GssAdSdk;

public class LevelSelection : MonoBehaviour {

    //=================================Scene Select=================
    public GameObject levelselectLogo;

    public GameObject BG1;
    public GameObject BG2;
    public Texture[] BGS;
    /// <summary>
    /// CurrentBG is one below the index of the next background to show; ForwardBG says whether BG1
    /// (2) or BG2 (1) receives it.
    /// </summary>
    int CurrentBG = 1;
    int ForwardBG = 2;
    /// <summary>
    /// Five scene cards indexed by 0-based scene number; each uses TweenPosition [0] when chosen
    /// and [1] when moving aside.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// Count of selectable scenes; scene index n can be opened only while n &lt; UnlockedScene.
    /// </summary>
    int UnlockedScene;


    int Scene1Level;
    int Scene2Level;
    int Scene3Level;
    int Scene4Level;
    int Scene5Level;

    /// <summary>
    /// True while the card row is shown; cleared while a scene's panel is open.
    /// </summary>
    bool CanSelectScene=true;

    /// <summary>
    /// 0-based index of the open scene; SceneNLevel keys use selectedScene + 1.
    /// </summary>
    int selectedScene;

    //=================================Back to Scene Select And Scene Selection Popup

    GameObject StuntBack;
    GameObject StuntGo;

    public GameObject StuntLogo;

    public GameObject StuntBG;


    public GameObject StuntLevelImage;
    public Texture[] StungBGTextures;

    public Texture[] _360LeveTextures;
    public Texture[] LeapLevelTexture;
    public Texture[] JumpLevelTextures;
    public Texture[] TunnelLevelTextures;
    public Texture[] TimeLevelTextures;


    public GameObject StuntLockImage;

    /// <summary>
    /// Level the Go button would load; kept equal to currLvlTemp after each arrow press.
    /// </summary>
    int SceneLevel;
    public GameObject LoadingBG;

    /// <summary>
    /// While the card row is shown, back leaves the menu instead of closing the panel.
    /// </summary>
    bool onMain=true;
    /// <summary>
    /// 1-based level currently shown in the panel, from 1 to 5.
    /// </summary>
    int currLvlTemp = 1;

    public AudioSource btnTap;

    /// <summary>
    /// Blocks BackToSceneSelect for 1.5 seconds after a scene is picked, so the opening animation
    /// finishes before it is reversed.
    /// </summary>
    bool AnimationRunning=false;

    public GameObject StuntBtnLeft;
    public GameObject StuntBtnRight;


	// Use this for initialization
	void Start () {

        // Defaults to 1, so with nothing saved only scene index 0 can be opened.
        UnlockedScene = PlayerPrefs.GetInt("UnlockedScene", 1);


        // Hides the stunt logo almost at once; SceneSelect fades it back in.
        StuntLogo.GetComponent<RawImage>().CrossFadeAlpha(0, 0.01f, true);

        print("SSSSS" + PlayerPrefs.GetInt("Scene1Level", 0));

        Scene1Level = PlayerPrefs.GetInt("Scene1Level", 0);
        Scene2Level = PlayerPrefs.GetInt("Scene2Level", 0);
        Scene3Level = PlayerPrefs.GetInt("Scene3Level", 0);
        Scene4Level = PlayerPrefs.GetInt("Scene4Level", 0);
        Scene5Level = PlayerPrefs.GetInt("Scene5Level", 0);


        // BG1 fades out over the same ten seconds that ChangeTexture waits before its first swap.
        BG1.GetComponent<RawImage>().CrossFadeAlpha(0f, 10, true);
        StartCoroutine("ChangeTexture");

        
        // For each unlocked card, child 0 is hidden and children 1 to SceneNLevel are shown, e.g.
        // Scene2Level 3 turns on children 1, 2 and 3 of the second card.
        for (int n = 0; n < UnlockedScene; n++)
        {
            Levels[n].transform.GetChild(0).gameObject.SetActive(false);
            for (int m = 0; m < PlayerPrefs.GetInt("Scene" + (n + 1) + "Level"); m++)
            {
              
                Levels[n].transform.GetChild(m + 1).gameObject.SetActive(true);
            }
        }
        //=============================Stunt Pop=============
        StuntGo = GameObject.Find("GoNextScene");
        // Found while still active and then hidden, since GameObject.Find cannot find inactive
        // objects; SceneSelect shows it again.
        StuntGo.SetActive(false);


        // Requests a banner ad at the top left; it is destroyed before each scene change in this
        // class.
        MelrovikAds.getBanner("LevelSelection", MelrovikAds.BannerTopLeftPosition, true);

        // The background music object, if one exists, is moved to the camera and started unless it
        // is already playing.
        if (GameObject.Find("BGsound") != null)
        {
            GameObject.Find("BGsound").SetActive(true);
            GameObject.Find("BGsound").GetComponent<AudioSource>().enabled = true;
            GameObject.Find("BGsound").transform.position = Camera.main.transform.position;

            if (!GameObject.Find("BGsound").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("BGsound").GetComponent<AudioSource>().Play();
            }
        }

	}

    /// <summary>
    /// Opens the panel for a 0-based scene if it is unlocked; the tap sound plays even when the
    /// choice is ignored.
    /// </summary>
    public void SceneSelect(int sceneNo) {


    
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            btnTap.Play();
        }

        if (CanSelectScene)
        {

            print("unloceked Scene" + UnlockedScene);
            if (sceneNo < UnlockedScene)
            {

                onMain = false;
                CanSelectScene = false;
                AnimationRunning = true;
                // Clears AnimationRunning after 1.5 seconds so the back button works again.
                Invoke("ChangeRunAnimation", 1.5f);


                selectedScene = sceneNo;

                // Each opening starts at level 1, matching the image MakeStuntPop shows and the
                // arrow states that BackToSceneSelect restores.
                SceneLevel = 1;

                currLvlTemp = 1;

                levelselectLogo.GetComponent<RawImage>().CrossFadeAlpha(0, 0.2f, true);
                StuntGo.SetActive(true);

                Levels[sceneNo].GetComponents<TweenPosition>()[0].PlayForward();
                for (int i = 0; i < 5; i++)
                {
                    if (i != sceneNo)
                    {
                        Levels[i].GetComponents<TweenPosition>()[1].PlayForward();
                        Levels[i].GetComponent<Image>().CrossFadeAlpha(0, 0.8f, true);
                    }
                }


                StuntLogo.GetComponent<RawImage>().CrossFadeAlpha(1, 0.2f, true);

                // The panel slides in one second later, after the cards have moved.
                Invoke("MakeStuntPop", 1f);
                
                



            }
                else
                {
                        print("LOCKED");
                }
        }
    }

    void ChangeRunAnimation() {
        AnimationRunning = false;
    }

    public void BackToSceneSelect() {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            btnTap.Play();
        }


        // On the card row, back destroys the banners and the music object and loads build scene 0.
        // With a panel open, it is ignored until AnimationRunning clears, and then every
        // SceneSelect step is reversed.
        if (onMain)
        {
            MelrovikAds.destroyBanners();
            Destroy(GameObject.Find("BGsound"));
            Application.LoadLevel(0);
        }
        else if (!CanSelectScene)
        {
            if (!AnimationRunning)
            {
                onMain = true;
                CanSelectScene = true;
                
                StuntPlayReverse();
                StuntGo.SetActive(false);
                StuntLockImage.SetActive(false);
                // Arrows are reset for level 1: left hidden, right shown.
                StuntBtnLeft.SetActive(false);
                StuntBtnRight.SetActive(true);
                StuntLogo.GetComponent<RawImage>().CrossFadeAlpha(0, 0.2f, true);

                levelselectLogo.GetComponent<RawImage>().CrossFadeAlpha(1, 0.2f, true);


                Levels[selectedScene].GetComponents<TweenPosition>()[0].PlayReverse();
                for (int i = 0; i < 5; i++)
                {
                    if (i != selectedScene)
                    {
                        Levels[i].GetComponents<TweenPosition>()[1].PlayReverse();
                        Levels[i].GetComponent<Image>().CrossFadeAlpha(1, 0.8f, true);
                    }
                }
            }


        }

    }

    public void StuntBtnLeftPressed() {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            btnTap.Play();
        }

        // Steps back one level; texture arrays are 0-based, so level currLvlTemp uses index
        // currLvlTemp - 1.
        currLvlTemp--;
        StuntBtnRight.SetActive(true);
        switch (selectedScene)
        {
            case 0:
                StuntLevelImage.GetComponent<RawImage>().texture = TunnelLevelTextures[currLvlTemp - 1];
                break;
            case 1:
                StuntLevelImage.GetComponent<RawImage>().texture = LeapLevelTexture[currLvlTemp - 1];
                break;
            case 2:
                StuntLevelImage.GetComponent<RawImage>().texture = JumpLevelTextures[currLvlTemp - 1];
                break;
            case 3:
                StuntLevelImage.GetComponent<RawImage>().texture = _360LeveTextures[currLvlTemp - 1];
                break;
            case 4:
                StuntLevelImage.GetComponent<RawImage>().texture = TimeLevelTextures[currLvlTemp - 1];
                break;
            default:
                print("Selected Scene No Not Right");
                break;
        }




        // A level is open when it is at most one above the highest completed level, e.g. with
        // Scene3Level 2, levels 1 to 3 are open.
        if (currLvlTemp <= (PlayerPrefs.GetInt("Scene" + (selectedScene + 1) + "Level") + 1))
        {
            StuntLockImage.SetActive(false);
        }
        else
        {
            StuntLockImage.SetActive(true);
        }

        // Level 1 has no level before it, so the left arrow hides there.
        if (currLvlTemp <= 1)
        {
            StuntBtnLeft.SetActive(false);

        }

        print("curr levl" + currLvlTemp);

        SceneLevel = currLvlTemp;


    
    }


    public void StuntBtnRightPressed()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            btnTap.Play();
        }
        StuntBtnLeft.SetActive(true);

        // Index currLvlTemp is the next level before the increment below, e.g. from level 2 it
        // shows index 2, which is level 3.
        switch (selectedScene)
        {
            case 0:
               StuntLevelImage.GetComponent<RawImage>().texture= TunnelLevelTextures[currLvlTemp];
                break;
            case 1:
                StuntLevelImage.GetComponent<RawImage>().texture = LeapLevelTexture[currLvlTemp];
                break;
            case 2:
                StuntLevelImage.GetComponent<RawImage>().texture = JumpLevelTextures[currLvlTemp];
                break;
            case 3:
                StuntLevelImage.GetComponent<RawImage>().texture = _360LeveTextures[currLvlTemp];
                break;
            case 4:
                StuntLevelImage.GetComponent<RawImage>().texture = TimeLevelTextures[currLvlTemp];
                break;
            default:
                print("Selected Scene No Not Right");
                break;
        }

        print("GET LEVEL NO >>>>>  " + (selectedScene + 1));
        // Tested before the increment: currLvlTemp < stored + 1 means the next level is at most
        // stored + 1, the same rule the left arrow and GoNextScene use.
        if (currLvlTemp < (PlayerPrefs.GetInt("Scene" + (selectedScene + 1) + "Level") + 1))
        {
            StuntLockImage.SetActive(false);
        }
        else
        {
            StuntLockImage.SetActive(true);
        }
        
            currLvlTemp++;

        // Level 5 is the last, so the right arrow hides there.
        if (currLvlTemp >= 5)
        {
            StuntBtnRight.SetActive(false);
        }
        
        print("curr levl" + currLvlTemp);

        SceneLevel = currLvlTemp;
    }

    /// <summary>
    /// Runs one second after SceneSelect; sets the scene's backdrop and its level 1 image, then
    /// slides the panel in.
    /// </summary>
    void MakeStuntPop() {

        StuntBG.GetComponent<RawImage>().texture = StungBGTextures[selectedScene];
        switch (selectedScene)
        {
            case 0:
                StuntLevelImage.GetComponent<RawImage>().texture = TunnelLevelTextures[0];
                break;
            case 1:
                StuntLevelImage.GetComponent<RawImage>().texture = LeapLevelTexture[0];
                break;
            case 2:
                StuntLevelImage.GetComponent<RawImage>().texture = JumpLevelTextures[0];
                break;
            case 3:
                StuntLevelImage.GetComponent<RawImage>().texture = _360LeveTextures[0];
                break;
            case 4:
                StuntLevelImage.GetComponent<RawImage>().texture = TimeLevelTextures[0];
                break;
            default:
                print("Selected Scene No Not Right");
                break;
        }
        StuntPlayForward();
    }

    public void GoNextScene() {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            btnTap.Play();
        }


        // Only an open level loads; the game scene reads CurrentLevel on load and CurrentScene on
        // success.
        if (SceneLevel<= (PlayerPrefs.GetInt("Scene" + (selectedScene + 1) + "Level") + 1))
        {
            print("PLAYING THE SCENE");
            LoadingBG.GetComponent<RawImage>().texture = BGS[selectedScene];
            LoadingBG.SetActive(true);
            PlayerPrefs.SetInt("CurrentScene", selectedScene);
            PlayerPrefs.SetInt("CurrentLevel", SceneLevel);

            print("Current Scene"+PlayerPrefs.GetInt("CurrentScene"));
            print("Current LeveL" + PlayerPrefs.GetInt("CurrentLevel"));
            MelrovikAds.destroyBanners();

            // Build index 7 is loaded whichever scene and level were chosen.
            Application.LoadLevel(7);
        }
        else {
            print("LOCKED");
        }

    }
	// Update is called once per frame
	void Update () {
	
	}


    //========================================Background image changer===============
    IEnumerator ChangeTexture()
    {
        // Every ten seconds, the image that was fading out takes the next texture, moves to the
        // back of the sibling order and turns opaque. The front image then fades out over ten
        // seconds to reveal it, and the two images swap roles.
        yield return new WaitForSeconds(10);
        print(CurrentBG);
        if (ForwardBG == 2)
        {
            BG1.transform.SetAsFirstSibling();
            BG1.GetComponent<RawImage>().texture = BGS[CurrentBG + 1];
            BG1.GetComponent<RawImage>().CrossFadeAlpha(1, 0.1f, true);
            BG2.GetComponent<RawImage>().CrossFadeAlpha(0, 10, true);
            // CurrentBG runs 1, 2, 3, -1, 0, 1 and so on, so BGS[2], BGS[3], BGS[4], BGS[0],
            // BGS[1] repeat, which needs five entries.
            if (CurrentBG < 3)
            {
                CurrentBG += 1;
            }
            else
            {
                CurrentBG = -1;
            }
            ForwardBG = 1;
        }
        else if (ForwardBG == 1)
        {
            BG2.transform.SetAsFirstSibling();
            BG2.GetComponent<RawImage>().texture = BGS[CurrentBG + 1];
            BG2.GetComponent<RawImage>().CrossFadeAlpha(1f, 0.1f, true);
            BG1.GetComponent<RawImage>().CrossFadeAlpha(0, 10, true);
            if (CurrentBG < 3)
            {
                CurrentBG += 1;
            }

            else
            {
                CurrentBG = -1;
            }
            ForwardBG = 2;
        }
        // Restarting itself keeps the cycle going for as long as the coroutine runs.
        StartCoroutine("ChangeTexture");
    }

    //----------------STUNT POP TWEEN----------------
    void StuntPlayForward() {
        // A fresh TweenPosition is added for each slide, moving the panel's x from -811 to 62 in
        // half a second; DestroyStuntTween removes it afterwards so the next slide can add its
        // own.
        StuntBG.AddComponent<TweenPosition>();

        StuntBG.GetComponent<TweenPosition>().from = new Vector3(-811f, 4, 0);
        StuntBG.GetComponent<TweenPosition>().to = new Vector3(62f, 4, 0);
        StuntBG.GetComponent<TweenPosition>().duration = 0.5f;
        StartCoroutine("DestroyStuntTween");
        
    }

    /// <summary>
    /// The same slide in the opposite direction, used when the panel closes.
    /// </summary>
    void StuntPlayReverse()
    {
        StuntBG.AddComponent<TweenPosition>();
        StuntBG.GetComponent<TweenPosition>().to = new Vector3(-811f, 4, 0);
        StuntBG.GetComponent<TweenPosition>().from = new Vector3(62f, 4, 0);

        StuntBG.GetComponent<TweenPosition>().duration = 0.5f;
        StartCoroutine("DestroyStuntTween");

    }

    IEnumerator DestroyStuntTween()
    {
        // Waits for the tween's 0.5-second duration before removing it.
        yield return new WaitForSeconds(0.5f);
        Destroy(StuntBG.GetComponent<TweenPosition>());
    }

}
