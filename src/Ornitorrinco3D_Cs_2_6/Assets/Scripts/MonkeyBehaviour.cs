/*
 * Runs an enemy monkey that turns to face the player, throws bananas at the player on a cooldown
 * while the player is within 10 units, and dies when it touches the player or a player shot.
 * Update refills the cooldown, starts the attack animation and the Attack coroutine, and flips the
 * mesh. Attack fires the banana one second later. The visibility callbacks keep GameController's
 * on-screen list current.
 */
using UnityEngine;
using System.Collections;

public class MonkeyBehaviour : MonoBehaviour
{
    public Transform PlayerMesh;
    public GameObject BananaShot;

    public float ShotForce;
    

    public float TimeToAttack;
    float _currentTimeToAttack;
    private Animator _animator;

    public float LengthAnimationAttack;
    float _currentTimeForAnimation;
    private bool _animationIsPlaying;

    public Transform MonkeyMesh;
    /// <summary>
    /// The mesh counts as facing right when its x scale is negative.
    /// </summary>
    public bool FacingRight
    {
        get { return MonkeyMesh.localScale.x < 0; }
    }

    IEnumerator Attack()
    {
        yield return new WaitForSeconds(1.0f);
        GameObject shot = Instantiate(BananaShot, transform.position, transform.rotation) as GameObject;
        // Aims at where the player is at the moment of firing, one second after the attack began,
        // with speed ShotForce.
        shot.rigidbody2D.velocity = (PlayerMesh.transform.position - transform.position).normalized * ShotForce;
        _animator.SetInteger("Attack", 0);

    }



    // Use this for initialization
    void Start () {
        _currentTimeForAnimation = TimeToAttack - LengthAnimationAttack;
        _currentTimeToAttack = TimeToAttack;
        _animator = MonkeyMesh.GetComponent<Animator>();
        _animationIsPlaying = false;
	}
	
	// Update is called once per frame
	void Update () {
        //a cada frame, atualizar o tempo para o próximo ataque respeitando
        // os limites de 0 e do próprio tempo TimeToAttack
	    _currentTimeToAttack = Mathf.Clamp(_currentTimeToAttack + Time.deltaTime, 0, TimeToAttack);

        // Fires only once the clamped timer has refilled exactly to TimeToAttack; with
        // TimeToAttack 3, the next attack can come 3 seconds after the reset below.
        if (Vector2.Distance(PlayerMesh.position, this.transform.position) <= 10.0f && TimeToAttack == _currentTimeToAttack)
	    {
	        _currentTimeToAttack = 0;
	        _animator.SetInteger("Attack", 1);
	        _animationIsPlaying = true;

            StartCoroutine(Attack());
	    }

        if (Vector2.Distance(PlayerMesh.position, this.transform.position) > 10.0f)
        {
            
            _animator.SetInteger("Attack",0);

        }


	    // Flip monkey
        Flip();
	}


    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            // Player falls through to PlayerShot, so both add the monkey to KilledEnemys, play the
            // clip and destroy it.
            case "Player":

            case "PlayerShot":
                GameController.KilledEnemys.Add(this.gameObject);
                // PlayClipAtPoint plays the sound apart from this object, so it keeps playing
                // after the Destroy below.
                AudioSource.PlayClipAtPoint(audio.clip, transform.position);
                Destroy(gameObject);
                break;
            
        }
    }


    void Flip()
    {
        Vector3 scale = MonkeyMesh.localScale;
        scale.x *= -1;
        if (FacingRight)
        {
            if (PlayerMesh.position.x < transform.position.x)
                MonkeyMesh.localScale = scale;
        }
        else if (!FacingRight)
        {
            if (PlayerMesh.position.x > transform.position.x)
                MonkeyMesh.localScale = scale;
        }
    }


    void OnBecameVisible()
    {
        GameController.GameobjectsOnScreen.Add(gameObject);
    }
    void OnBecameInvisible()
    {
        GameController.GameobjectsOnScreen.Remove(gameObject);
    }
}
