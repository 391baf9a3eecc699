using UnityEngine;

public class RotorScript : MonoBehaviour {
	public Axis axis; 

	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
	if(axis == Axis.X)
		transform.Rotate (new Vector3 (200,0,0),Space.Self);
	else 	if(axis == Axis.Y)
		transform.Rotate (new Vector3 (0,200,0),Space.Self);
		else 	if(axis == Axis.Z)
						transform.Rotate (new Vector3 (0, 0, 50000), Space.Self);
			}
}
