using UnityEngine;

public class EndingCollision : MonoBehaviour {

	GameManager GM;

	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.tag=="CarCollider")
		{
			if(GM.TimerStart)
			{
				GM.TimerStart=false;
				GM.CheckAVGSpeed();
			}

			if(GM.LapTimeCheck)
			{
				GM.LapTimeCheck=false;
				GM.CheckLapEnd();
			}

			GM.CheckEnd();
		}
	}
}
