/*
 * Runs a one-time owl scene. When something enters the owl's trigger, the player is frozen, the
 * owl plays its flying animations, and a speech balloon with text is shown before control returns
 * to the player. OnTriggerEnter2D, FirstAnimation and SecondAnimation run in that order, taking
 * about 72 seconds in all.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class OwlBehaviour : MonoBehaviour {

    private Animator animator;
    private PlayerBehaviour player;
    public GameObject Player;
    public GameObject BallonSpeech;

    public GameObject Text;

    Vector3 _playerPosition;

	void Start () {
        animator = GetComponent<Animator>(); 
 
       
	}

    IEnumerator FirstAnimation()
    {
        Player.GetComponentsInChildren<Animator>().ToList().First(item => item.name == "Ornitorrinco").SetInteger("Player", 0);
        Player.transform.position = _playerPosition;
        yield return new WaitForSeconds(7f);
        animator.SetInteger("Flying", 2);
        StartCoroutine(SecondAnimation());
    }
    IEnumerator SecondAnimation()
    {
        BallonSpeech.SetActive(true);
        Text.SetActive(true);
        yield return new WaitForSeconds(65f);
        Text.SetActive(false);
        BallonSpeech.SetActive(false);
        player.enabled = true;
        Player.GetComponent<CircleCollider2D>().sharedMaterial.friction = 0; 
    }
    void OnCollisionEnter2D(Collision2D other)
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        player = Player.GetComponent<PlayerBehaviour>();
        _playerPosition = Player.transform.position;
        player.enabled = false;
        Player.rigidbody2D.velocity = Vector2.zero;
        // Friction is set on the shared physics material, so other colliders that use it are
        // affected too; SecondAnimation sets it back to 0.
        Player.GetComponent<CircleCollider2D>().sharedMaterial.friction = 1; 
        // Disabling the owl's own collider keeps the scene from starting a second time.
        GetComponent<Collider2D>().enabled = false;
        AnimationOwl();

    }
    void AnimationOwl()
    {
        animator.SetInteger("Flying", 1);
        StartCoroutine(FirstAnimation());
    }
}
