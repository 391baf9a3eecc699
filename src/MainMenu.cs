/*
 * Runs the title screen. Start configures the ad SDK once and polls until an interstitial can be
 * shown. StartScene plays the logo tweens, and MoveEnd makes the tap prompt blink while the car
 * path and camera follow switch on. The first click after MoveEnd stops the blinking and slides
 * the Play, Rate and More buttons in; the isPlayingStart flag links these steps. Button handlers
 * play the tap sound only when the Sound preference is 1, which is its default.
 */
using System.Collections;
using System.Collections.Generic;
using GssAdSdk;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : GSSNetworkHandlerDelegate
{
	public GameObject blackImage, Logo, PlayBtn, RateBtn, MoreBtn, tapText, Car, CameraMain, MoveOBJ, LoadingImg;

	/// <summary>
	/// Set by MoveEnd and cleared on the first click. Clicks before MoveEnd are ignored, and the
	/// blink coroutines stop re-arming once it is false.
	/// </summary>
	private bool isPlayingStart;

	public AudioSource btnTap;

	void Start()
	{
		initializeSDK ();


		// Hides the tap prompt almost at once, so MoveEnd can fade it in from zero.
		tapText.GetComponent<Text>().CrossFadeAlpha(0,0.01f,true);
		AlternateAdCall.CallInterstitialAd("MainMenu");
		// Polls every 0.4 s. While no interstitial is ready it caches one; once one is ready it
		// shows it and cancels itself, so it shows one per Start.
		InvokeRepeating("callChartAds", 0.1f, 0.4f);
	}
	void callChartAds()
	{
		if(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default)) {
						ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
			CancelInvoke("callChartAds");
				} else {
			ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
				}
	}


	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			if(isPlayingStart)
			{
				if(PlayerPrefs.GetInt("Sound",1) == 1)
				{
					btnTap.Play();
				}
			isPlayingStart = false;
			StartCameraMove();
			}
		}
	}

	public void StartCameraMove()
	{
		tapText.SetActive(false);
		PlayBtn.GetComponent<TweenPosition>().PlayForward();
		MoreBtn.GetComponent<TweenPosition>().PlayForward();
		RateBtn.GetComponent<TweenPosition>().PlayForward();
	}

	public void PlayBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound",1) == 1)
		{
			btnTap.Play();
		}
		GameObject.Find("BGsound").transform.parent = null;
		LoadingImg.SetActive(true);
		AlternateAdCall.CallInterstitialAd("LevelSelection");
		// Scene index 6 loads 3 s later, and the loading image stays visible until then.
		StartCoroutine(wait());

	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(3);
		Application.LoadLevel(6);
	}

	public void RateBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound",1) == 1)
		{
			btnTap.Play();
		}
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.carstunts");
	}

	public void MoreGamesBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound",1) == 1)
		{
			btnTap.Play();
		}
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void StartScene()
	{
		Logo.GetComponents<TweenPosition>()[0].PlayForward();
		Logo.GetComponents<TweenPosition>()[1].PlayForward();
	}

	public void MoveEnd()
	{
		isPlayingStart = true;
		tapText.GetComponent<Text>().CrossFadeAlpha(1,1,true);
		StartCoroutine("CarMoveComplete");
		StartCoroutine("FadeOutText");
	}


	IEnumerator CarMoveComplete()
	{
		yield return new WaitForSeconds(1);
		blackImage.GetComponent<RawImage>().CrossFadeAlpha(0,0.5f,true);
		MoveOBJ.GetComponent<SWS.splineMove>().enabled = true;
		CameraMain.GetComponent<SmoothFollow>().enabled = true;

	}

	/// <summary>
	/// FadeOutText and FadeInText start each other, so the prompt fades out and in every second.
	/// The chain ends at the first check after isPlayingStart becomes false.
	/// </summary>
	IEnumerator FadeOutText()
	{
		yield return new WaitForSeconds(1);
		if(isPlayingStart)
		{
		tapText.GetComponent<Text>().CrossFadeAlpha(0,1,true);
		StartCoroutine("FadeInText");
		}
	}
	IEnumerator FadeInText()
	{
		yield return new WaitForSeconds(1);
		if(isPlayingStart)
		{
		tapText.GetComponent<Text>().CrossFadeAlpha(1,1,true);
		StartCoroutine("FadeOutText");
		}
	}


	
	#region implemented abstract members of GSSNetworkHandlerDelegate

	public override void NetworkCallFailure (string errorMsg)
	{
		TenlogixAds.init (null);
	}

	public override void NetworkCallSuccess (string data)
	{
		TenlogixAds.init(data);
	}

	void OnApplicationQuit()
	{
		TenlogixAds.onApplicationQuit();
	}

	void onApplicationPause(bool isPaused)
	{
	}

	void onApplicationResume(bool isPaused)
	{
	}

	#endregion

	private void initializeSDK()
	{
		// The static initialized flag stops a return to this scene from configuring the SDK again.
		// NetworkHandler receives this instance, and its NetworkCallSuccess or NetworkCallFailure
		// passes the data, or null, to init.
		if(!TenlogixAds.tenlogixAdsSdk_initialized)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			NetworkHandler networkHandler = new NetworkHandler(this);
			TenlogixAds.configAds(false, "com.example.carstunts", "Crazy Car Stunts 3D", "9", networkHandler ,2);
		}
	}

	private void callAds()
	{
		TenlogixAds.getInterestitial("GamePlay1");
	}
}
