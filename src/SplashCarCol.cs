/*
 * When the splash car's trigger touches an object named ColliderTop, it starts the background
 * sound. After 0.3 s it hides the car, shows the black image and calls MainMenu.StartScene to
 * begin the logo tweens.
 */
using System.Collections;
using UnityEngine;

public class SplashCarCol : MonoBehaviour {
	public GameObject blackImage, MainMenu, Car;
	public AudioSource BGSound;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider Colobj)
	{
		print (Colobj.gameObject.tag);
		print (Colobj.name);
		if(Colobj.gameObject.name == "ColliderTop")
		{
			BGSound.Play();
			StartCoroutine("CreateBlackScreen");

		}
	}

	IEnumerator CreateBlackScreen()
	{
		yield return new WaitForSeconds(0.3f);
		Car.SetActive(false);
		blackImage.SetActive(true);
		MainMenu.GetComponent<MainMenu>().StartScene();
	}
}
