using UnityEngine;

public class RingEnd : MonoBehaviour {

	public GameObject RingtopObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider Col)
	{

			
			if (Col.tag == "CarCollider" && RingtopObject.GetComponent<RingTop>().topDone) {
				print ("RingEnd");
			GameObject.Find ("GameManager").GetComponent<GameManager> ().RingPassed ();
			}
	}


}
