using UnityEngine;
using UnityEngine.UI;

public class AIStartCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider colobj)
	{
		print (colobj.tag);
		if(colobj.tag == "car"|| colobj.tag == "CarCollider")
		{
			GameObject.Find("GameManager").GetComponent<GameManager> ().TimerStart = true;
		}
	}
}
