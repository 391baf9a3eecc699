/*
 * Runs a car-selection screen that shows one of four car models at a time and steps through them
 * with left and right buttons. For each car it shows either the unlock and purchase controls or
 * the go button, based on the PlayerPrefs flag "Car{n}Unlocked", where n is CurrentCarNo+1. Coins
 * stored in PlayerPrefs pay for one car through CarPrices, while a successful in-app purchase
 * callback unlocks cars 2 to 4 together. Each arrow press slides the specs panel out, and
 * ChangeSpecs swaps its image and slides it back. GoBtnPressed saves the chosen car and loads the
 * next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GSSAndroidInApp;
using GssAdSdk;

public class CarSelection : MonoBehaviour , IinAppPurchaseEvents {

	public GameObject[] Cars;

	public Texture[] CarSpecsImages;

	public GameObject CarSpecs;

	public GameObject LeftBtn;
	public GameObject RightBtn;
	public GameObject UnlockBtn;
	public GameObject PurchaseBtn;
	public GameObject PriceImage;
	public GameObject GoBtn;
	public Texture[] PriceImageText;

	public GameObject UnlockPopup;
	public GameObject PurchasePopup;
	public GameObject NoCoinsPopup;

	/// <summary>
	/// Zero-based index into Cars, CarPrices, CarSpecsImages and PriceImageText, kept in 0..3 by
	/// the arrow guards; PlayerPrefs keys add one, so index 2 reads "Car3Unlocked".
	/// </summary>
	private int CurrentCarNo = 0;
	/// <summary>
	/// Index 0 costs nothing and is never shown as locked, so its price is never charged.
	/// </summary>
	private int[] CarPrices = {0,5000,10000,15000};
	public GameObject CoinsText;

	public GameObject LoadingBG;
	public Texture[] LoadingBGS;

	public AudioSource btnTap;


	// Use this for initialization
	void Start () {
	
		// Starting at 1 leaves only car 0 visible, matching the initial CurrentCarNo of 0; Cars
		// needs at least four entries.
		for(int i=1;i<4;i++)
		{
			Cars[i].gameObject.SetActive(false);
		}

		LeftBtn.SetActive (false);
		CoinsText.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins",0).ToString();

		// Re-enables the music source, which GoBtnPressed disables before loading, moves it to the
		// camera and restarts it only if it is not already playing.
		if(GameObject.Find("BGsound") != null)
		{
			
			GameObject.Find("BGsound").SetActive(true);
			GameObject.Find ("BGsound").GetComponent<AudioSource> ().enabled = true;
			GameObject.Find ("BGsound").transform.position = Camera.main.transform.position;
			
			if(!GameObject.Find ("BGsound").GetComponent<AudioSource> ().isPlaying)
			{
				GameObject.Find ("BGsound").GetComponent<AudioSource> ().Play ();
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LeftButtonPressed()
	{
		if(PlayerPrefs.GetInt ("Sound", 1) == 1)
		{
			btnTap.Play ();
		}
		// At index 0 nothing happens, so the index cannot go negative.
		if(CurrentCarNo>0)
		{
			RightBtn.SetActive(true);

			Cars[CurrentCarNo].SetActive(false);
			Cars [CurrentCarNo - 1].SetActive (true);

			CurrentCarNo--;

			print ("CAR NUM"+CurrentCarNo);

			CarSpecs.GetComponent<TweenPosition>().PlayForward();
			StartCoroutine ("ChangeSpecs");

			if(CurrentCarNo<=0)
			{
				LeftBtn.SetActive(false);
				UnlockBtn.SetActive(false);
				PurchaseBtn.SetActive(false);
			}

			// Example: stepping from 2 to 1 reads "Car2Unlocked"; if it is 0 the price image for
			// index 1 is shown and Go is hidden.
			if(CurrentCarNo!=0)
			{
				if(PlayerPrefs.GetInt("Car"+(CurrentCarNo+1)+"Unlocked",0)==1)
				{
					UnlockBtn.SetActive(false);
					PurchaseBtn.SetActive(false);
					PriceImage.SetActive(false);
					GoBtn.SetActive(true);
				}
				else
				{
					UnlockBtn.SetActive(true);
					PurchaseBtn.SetActive(true);
					PriceImage.SetActive(true);
					PriceImage.GetComponent<RawImage>().texture = PriceImageText[CurrentCarNo];
					GoBtn.SetActive(false);
				}
			}
			else
			{
				UnlockBtn.SetActive(false);
				PurchaseBtn.SetActive(false);
				PriceImage.SetActive(false);
				GoBtn.SetActive(true);
			}
		}

	}


	public void RightButtonPressed()

	{
		if(PlayerPrefs.GetInt ("Sound", 1) == 1)
		{
			btnTap.Play ();
		}
		

		// Example: from 0 the car shown becomes index 1, and its lock state is read from
		// "Car2Unlocked".
		if(CurrentCarNo<3)
		{
			LeftBtn.SetActive(true);
			Cars[CurrentCarNo].SetActive(false);
			Cars [CurrentCarNo + 1].SetActive (true);

			CurrentCarNo++;

			CarSpecs.GetComponent<TweenPosition>().PlayForward();
			StartCoroutine ("ChangeSpecs");

			print ("CAR NUM"+CurrentCarNo);

			if(CurrentCarNo!=0)
			{
				if(PlayerPrefs.GetInt("Car"+(CurrentCarNo+1)+"Unlocked",0)==1)
				{
					UnlockBtn.SetActive(false);
					PurchaseBtn.SetActive(false);
					PriceImage.SetActive(false);
					GoBtn.SetActive(true);
				}
				else
				{
					UnlockBtn.SetActive(true);
					PurchaseBtn.SetActive(true);
					PriceImage.SetActive(true);
					PriceImage.GetComponent<RawImage>().texture = PriceImageText[CurrentCarNo];
					GoBtn.SetActive(false);
				}
			}
			else
			{
				UnlockBtn.SetActive(false);
				PurchaseBtn.SetActive(false);
				PriceImage.SetActive(false);
				GoBtn.SetActive(true);
			}

			// Hides the right arrow at the last car so Cars[CurrentCarNo + 1] is never read past
			// index 3.
			if(CurrentCarNo>=3)
			{
				RightBtn.SetActive(false);
			}
		}

	}


	public void UnlockYESPressed()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			btnTap.Play ();
		}

		// Deducts without checking the balance again; the check happens in UnlockBtnPressed before
		// this popup opens.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - CarPrices [CurrentCarNo]);
		CoinsText.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins").ToString();

		PlayerPrefs.SetInt ("Car"+(CurrentCarNo+1)+"Unlocked", 1);

		UnlockBtn.SetActive (false);
		PurchaseBtn.SetActive (false);
		PriceImage.SetActive (false);
		GoBtn.SetActive (true);

		UnlockPopup.GetComponent<TweenScale> ().PlayReverse ();

		print (PlayerPrefs.GetInt ("Coins"));

	}

	public void UnlockNOPressed()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			btnTap.Play ();
		}

		UnlockPopup.GetComponent<TweenScale> ().PlayReverse ();

	}

	public void PurchaseYESPressed()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			btnTap.Play ();
		}
		// The result comes back through PurchaseSuccessful, which closes the popup and unlocks
		// cars.
		AndroidInAppPurchases.PurchaseItem("com.gv.threed.crazy.car.stunts3d.unlock",this);

	}
	
	public void PurchaseNOPressed()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			btnTap.Play ();
		}

		PurchasePopup.GetComponent<TweenScale> ().PlayReverse ();
		
	}

	public void GoBtnPressed()
	{

		TenlogixAds.getInterestitial("Loading");
		if(PlayerPrefs.GetInt ("Sound", 1) == 1)
		{
			btnTap.Play ();
		}
		// CurrentScene selects both the loading image and the scene, which is one build index
		// higher: CurrentScene 2 loads index 3. CurrentCar is stored 1-based.
		LoadingBG.GetComponent<RawImage>().texture = LoadingBGS [PlayerPrefs.GetInt ("CurrentScene")];
		LoadingBG.SetActive (true);
		PlayerPrefs.SetInt ("CurrentCar", CurrentCarNo + 1);

		if(GameObject.Find("BGsound") != null)
			GameObject.Find ("BGsound").GetComponent<AudioSource> ().enabled = false;
		Application.LoadLevel (PlayerPrefs.GetInt ("CurrentScene", 0) + 1);

	}


	public void BackLevelPressed()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			btnTap.Play ();
		}
		Application.LoadLevel (6);
	}

	public void OKNoCoins()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			btnTap.Play ();
		}
		NoCoinsPopup.GetComponent<TweenScale> ().PlayReverse ();
	}

	public void UnlockBtnPressed()
	{
		if(PlayerPrefs.GetInt ("Sound", 1) == 1)
		{
			btnTap.Play ();
		}

		print ("Unlock Button");

		// Example: with 7000 coins at index 2 (price 10000) the no-coins popup opens instead.
		if(PlayerPrefs.GetInt("Coins")>=CarPrices[CurrentCarNo])
		{
			UnlockPopup.GetComponent<TweenScale> ().PlayForward ();
			CoinsText.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins").ToString();
		}
		else
		{
			print("NOT ENOUGH COINS");
			NoCoinsPopup.GetComponent<TweenScale>().PlayForward();
		}
	}


	public void PurchaseBtnPressed()
	{
		if(PlayerPrefs.GetInt ("Sound", 1) == 1)
		{
			btnTap.Play ();
		}

		print ("Purchase Button");

		PurchasePopup.GetComponent<TweenScale> ().PlayForward ();

	}

	/// <summary>
	/// Waits 0.30 s so the image changes while the panel is out, and reads CurrentCarNo only after
	/// the delay, so quick presses show the latest car.
	/// </summary>
	IEnumerator ChangeSpecs()

	{
		yield return new WaitForSeconds (0.30f);
		CarSpecs.GetComponent<RawImage> ().texture = CarSpecsImages [CurrentCarNo];
		CarSpecs.GetComponent<TweenPosition> ().PlayReverse ();
	}

	/// <summary>
	/// Ignores id and unlocks cars 2 to 4 whichever car is on screen, then shows Go for the current
	/// car.
	/// </summary>
	public void PurchaseSuccessful(string id)

	{
		print ("PPPPPPPS SSS S S S ");
		PurchasePopup.GetComponent<TweenScale> ().PlayReverse ();

		PlayerPrefs.SetInt ("Car2Unlocked",1);
		PlayerPrefs.SetInt ("Car3Unlocked",1);
		PlayerPrefs.SetInt ("Car4Unlocked",1);

		UnlockBtn.SetActive (false);
		PurchaseBtn.SetActive (false);
		PriceImage.SetActive (false);
		GoBtn.SetActive (true);
	}
}
