/*
 * Activates the assigned Ball object when a collider tagged Player enters this object's 2D
 * trigger.
 */
using UnityEngine;

public class BallSpawn : MonoBehaviour {
    public GameObject Ball;

	void Start () {
	}
	
	void Update () {
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Player":
                Ball.SetActive(true);
                break;
        }
    }
}
