/*
 * Handles the player's shot. Any trigger contact starts its collision animation, and enemies it
 * hits are added to GameController.KilledEnemys. The shot is destroyed when it hits the floor or
 * leaves the screen.
 */
using UnityEngine;

public class ShotBehaviour : MonoBehaviour
{
    private Animator animator;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        animator.SetInteger("Colliding", 1);
        switch (other.gameObject.tag)
        {
 
            case "Enemy":
                GameController.KilledEnemys.Add(other.gameObject);
                break;

            case "Floor":
                Destroy(this.gameObject);
                break;
        }

    }
    void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
