using UnityEngine;

public class BlockageCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter(Collision collis)
	{
		if(collis.gameObject.tag == "car"|| collis.gameObject.tag == "CarCollider")
		{
			GameObject.Find("GameManager").GetComponent<GameManager> ().LevelFailed ();
		}
	}
}
