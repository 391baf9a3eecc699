using UnityEngine;

public class RingTop : MonoBehaviour {

	public bool topDone;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider Col)
	{

		if (Col.tag == "CarCollider") {
		    print("Top Done");
			topDone=true;
				}
	}
}
