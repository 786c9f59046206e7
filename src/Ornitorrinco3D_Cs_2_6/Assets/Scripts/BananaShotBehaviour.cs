/*
 * Drives a thrown banana. When it hits the floor, it stops and plays its landed animation. When it
 * touches the player, it plays its hit animation and then destroys itself. It is also destroyed
 * once it leaves the screen.
 */
using UnityEngine;
using System.Collections;

public class BananaShotBehaviour : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponentInChildren<Animator>();
    }
    void Update()
    {
    }

    IEnumerator Die()
    {
        //esperar a animação acabar
        yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
        Destroy(this.gameObject);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Floor":
                rigidbody2D.velocity = new Vector2(0,0);
                animator.SetInteger("Banana",2);
                
                break;

            case "Player":
                animator.SetInteger("Banana", 1);
                StartCoroutine(Die());
                break;
        }

    }
    void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

}
