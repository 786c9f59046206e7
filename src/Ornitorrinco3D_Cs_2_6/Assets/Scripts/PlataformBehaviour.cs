/*
 * Carries the player on a moving platform. On contact it starts the platform's movement animation
 * and parents the player to the platform so they move together. On collision or trigger exit it
 * unparents the player.
 */
using UnityEngine;

public class PlataformBehaviour : MonoBehaviour 
{

    private Animator animator;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            animator.SetInteger("Movement", 1);
            other.transform.parent = transform;
        }
    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("teste");
        if (other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
        }
    }
}
