/*
 * Fails the level at once when the car's collider enters this trigger.
 */
using UnityEngine;

public class LevelFailException : MonoBehaviour {

    void Start () {

    }

    void Update () {

    }

    void OnTriggerEnter(Collider colobj)
    {
        if (colobj.tag == "CarCollider")
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().LevelFailed();

        }
    }


}
