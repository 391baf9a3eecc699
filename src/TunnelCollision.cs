using UnityEngine;

public class TunnelCollision : MonoBehaviour {

	bool isActive = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider colobj)
	{
		if(colobj.tag == "CarCollider")
		{
            if (isActive)
            {
                isActive = false;
                GameObject.Find("GameManager").GetComponent<GameManager>().TunnelPassed();
            }
		}
        
	}
}
