/*
 * Passes gameplay buttons to the chosen car's VehicleControl and runs the pause, confirmation and
 * level-advance UI. Start resolves the car from GameManager, so every handler that touches Car
 * assumes Start has already run. Accelerate and Idle toggle a flag that Update turns into a
 * MoveForward call each frame. The other car buttons call VehicleControl directly.
 * Up/DownButtonPressed pick a confirmation panel by the clicked button's tag, and the
 * scene-changing handlers restore Time.timeScale before loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UIManager : MonoBehaviour {

	GameManager gm;
	GameObject  Car;
	// Use this for initialization
	public GameObject carrr;
	public GameObject gameplayUIPanel;
	public GameObject PauseUIPanel;
	public GameObject LevelFailPanel;
	public GameObject LevelPassPanel;
	public GameObject Volrotatepanel, SureHomeRotatePanel, RestartRotatePanel;
	public GameObject GoHomeBtn, GoRestartBtn, GoHomeSuccessBtn, GoNextLevelSuccessBtn, GoHomeFailBtn, GoRetryFailBtn;
	public GameObject SureHomeSuccessRotatePanel, SureNextSuccessRotatePanel, SureHomeFailRotatePanel, SureRetryFailRotatePanel;

	private bool canAccel;

	public GameObject LoadingImg;

	void Start () {
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		// CarNumber is 1-based, so CarNumber 1 picks Cars[0].
		Car = gm.Cars[gm.CarNumber-1].gameObject;
		// The confirmation buttons start fully transparent. The true argument ignores timeScale,
		// so these fades still run while the game is paused.
		GoHomeBtn.GetComponent<Image>().CrossFadeAlpha(0,0.1f,true);
		GoRestartBtn.GetComponent<Image>().CrossFadeAlpha(0,0.1f,true);
		GoHomeSuccessBtn.GetComponent<Image>().CrossFadeAlpha(0,0.1f,true);
		GoNextLevelSuccessBtn.GetComponent<Image>().CrossFadeAlpha(0,0.1f,true);
		GoHomeFailBtn.GetComponent<Image>().CrossFadeAlpha(0,0.1f,true);
		GoRetryFailBtn.GetComponent<Image>().CrossFadeAlpha(0,0.1f,true);
        // A stored Sound of 0 means muted, so the volume panel is turned to its muted pose to
        // match.
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            Volrotatepanel.GetComponent<TweenRotation>().PlayForward();
        }
	}
	
	// Update is called once per frame
	void Update () {

		// Acceleration is held: MoveForward repeats every frame from Accelerate until Idle clears
		// the flag.
		if(canAccel ==true )
		{

			Car.GetComponent<VehicleControl>().MoveForward();
		}
	
	}
		public void Accelerate()
		{
		   print("ACCELERATE");
		    canAccel = true;
		}
		public void Idle()
		{
			canAccel = false;
			Car.GetComponent<VehicleControl>().Idle();
		}
		 public void Brake()
		{
			Car.GetComponent<VehicleControl>().Brake();
		}
		 public void HandBrake()
		{
			Car.GetComponent<VehicleControl>();
		}
		public void NOS()
		{
		Car.GetComponent<VehicleControl>().NOS();
		}
		public void NOSOff()
		{
			Car.GetComponent<VehicleControl>().NOSOff();
		}

	#region animation methods


	/// <summary>
	/// Each tag opens one confirmation: its panel rotates forward, and its button slides in and
	/// fades to full alpha in 0.2 s. DownButtonPressed undoes the same tag in reverse. A tag that
	/// matches none of these does nothing.
	/// </summary>
	public void UpButtonPressed(GameObject clickedButton)
	{
		if(clickedButton.tag == "volume")
		{

			Volrotatepanel.GetComponent<TweenRotation>().PlayForward();
			// Sound 0 is the muted state that Start, ResumeButtonPressed and MainMenu read.
			PlayerPrefs.SetInt("Sound",0);
            Car.GetComponent<AudioSource>().Stop();
		}
		else if(clickedButton.tag == "homePause")
		{
				SureHomeRotatePanel.GetComponent<TweenRotation>().PlayForward();
				GoHomeBtn.GetComponent<TweenPosition>().PlayForward();
				GoHomeBtn.GetComponent<Image>().CrossFadeAlpha(1,0.2f,true);
		}
		else if(clickedButton.tag == "restartPause")
		{
				RestartRotatePanel.GetComponent<TweenRotation>().PlayForward();
				GoRestartBtn.GetComponent<TweenPosition>().PlayForward();
				GoRestartBtn.GetComponent<Image>().CrossFadeAlpha(1,0.2f,true);
		}
		else if(clickedButton.tag == "homePass")
		{
				SureHomeSuccessRotatePanel.GetComponent<TweenRotation>().PlayForward();
				GoHomeSuccessBtn.GetComponent<TweenPosition>().PlayForward();
				GoHomeSuccessBtn.GetComponent<Image>().CrossFadeAlpha(1,0.2f,true);
		}
		else if(clickedButton.tag == "NextPass")
		{
				SureNextSuccessRotatePanel.GetComponent<TweenRotation>().PlayForward();
				GoNextLevelSuccessBtn.GetComponent<TweenPosition>().PlayForward();
				GoNextLevelSuccessBtn.GetComponent<Image>().CrossFadeAlpha(1,0.2f,true);
		}
		else if(clickedButton.tag == "homeFail")
		{
				SureHomeFailRotatePanel.GetComponent<TweenRotation>().PlayForward();
				GoHomeFailBtn.GetComponent<TweenPosition>().PlayForward();
				GoHomeFailBtn.GetComponent<Image>().CrossFadeAlpha(1,0.2f,true);
		}
		else if(clickedButton.tag == "restartFail")
		{
				SureRetryFailRotatePanel.GetComponent<TweenRotation>().PlayForward();
				GoRetryFailBtn.GetComponent<TweenPosition>().PlayForward();			
				GoRetryFailBtn.GetComponent<Image>().CrossFadeAlpha(1,0.2f,true);
		}	
	}

	public void DownButtonPressed(GameObject clickedButton)
	{
		if(clickedButton.tag == "volume")
		{
			Volrotatepanel.GetComponent<TweenRotation>().PlayReverse();
			PlayerPrefs.SetInt("Sound",1);
		}
		else if(clickedButton.tag == "homePause")
		{
				SureHomeRotatePanel.GetComponent<TweenRotation>().PlayReverse();
				GoHomeBtn.GetComponent<TweenPosition>().PlayReverse();
				GoHomeBtn.GetComponent<Image>().CrossFadeAlpha(0,0.2f,true);
		}
		else if(clickedButton.tag == "restartPause")
		{
				RestartRotatePanel.GetComponent<TweenRotation>().PlayReverse();
				GoRestartBtn.GetComponent<TweenPosition>().PlayReverse();
				GoRestartBtn.GetComponent<Image>().CrossFadeAlpha(0,0.2f,true);
		}
		else if(clickedButton.tag == "homePass")
		{
				SureHomeSuccessRotatePanel.GetComponent<TweenRotation>().PlayReverse();
				GoHomeSuccessBtn.GetComponent<TweenPosition>().PlayReverse();
				GoHomeSuccessBtn.GetComponent<Image>().CrossFadeAlpha(0,0.2f,true);
		}
		else if(clickedButton.tag == "NextPass")
		{
				SureNextSuccessRotatePanel.GetComponent<TweenRotation>().PlayReverse();
				GoNextLevelSuccessBtn.GetComponent<TweenPosition>().PlayReverse();
				GoNextLevelSuccessBtn.GetComponent<Image>().CrossFadeAlpha(0,0.2f,true);
		}
		else if(clickedButton.tag == "homeFail")
		{
				SureHomeFailRotatePanel.GetComponent<TweenRotation>().PlayReverse();
				GoHomeFailBtn.GetComponent<TweenPosition>().PlayReverse();
				GoHomeFailBtn.GetComponent<Image>().CrossFadeAlpha(0,0.2f,true);
		}
		else if(clickedButton.tag == "restartFail")
		{
				SureRetryFailRotatePanel.GetComponent<TweenRotation>().PlayReverse();
				GoRetryFailBtn.GetComponent<TweenPosition>().PlayReverse();
				GoRetryFailBtn.GetComponent<Image>().CrossFadeAlpha(0,0.2f,true);
		}

	}

	#endregion

	public void PauseButtonPressed()
	{
		gameplayUIPanel.SetActive(false);
		PauseUIPanel.GetComponent<TweenScale>().PlayForward();
		Car.GetComponent<AudioSource>().Stop();
		// Freezes scaled time, which also halts physics and scaled-time coroutines until Resume
		// sets it back to 1.
		Time.timeScale = 0;
		AlternateAdCall.CallInterstitialAd("Pause");

	}
	public void ResumeButtonPressed()
	{
		gameplayUIPanel.SetActive(true);
		PauseUIPanel.GetComponent<TweenScale>().PlayReverse();
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            Car.GetComponent<AudioSource>().Play();
        }
		Time.timeScale = 1;
	}
	public void HomeButtonPressed()
	{
		// timeScale is global and survives a scene load, so it is reset before leaving a game that
		// may be paused.
		Time.timeScale = 1;
		print("Home Button ");
		Application.LoadLevel(0);
	}
	public void RestartButtonPressed()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void NextLevel()
	{
		Time.timeScale =1;

		print(PlayerPrefs.GetInt("CurrentLevel")+1);

		// Levels run from 1 to 5 within a scene. CurrentLevel 3 becomes 4. At level 5,
		// CurrentScene 2 becomes 3 and the level resets to 1. At level 5 of scene 4, neither key
		// changes. Missing keys read as 0, so a fresh start moves to level 1.
		if(PlayerPrefs.GetInt("CurrentLevel") +1 <= 5)
		{
			PlayerPrefs.SetInt("CurrentLevel",PlayerPrefs.GetInt("CurrentLevel")+1);
		}
		else if(PlayerPrefs.GetInt("CurrentScene")+1<5)
		{
			PlayerPrefs.SetInt("CurrentScene",PlayerPrefs.GetInt("CurrentScene")+1);
			PlayerPrefs.SetInt("CurrentLevel",1);
		}

		LoadingImg.SetActive(true);
		AlternateAdCall.CallInterstitialAd("LevelSelection");
		
		// WaitForSeconds counts scaled time, and it runs here because timeScale was set to 1
		// above. Scene 6 then loads after 3 s.
		StartCoroutine(wait());
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(3);
		Application.LoadLevel(6);
	}

	/// <summary>
	/// Hides or shows only the gameplay panel; the canAccel flag and the car are left as they are.
	/// </summary>
	public void DisableGamePlayUI()
	{
		gameplayUIPanel.SetActive(false);

	}
	public void EnableGameplayUI()
	{

		gameplayUIPanel.SetActive(true);
	}


}
