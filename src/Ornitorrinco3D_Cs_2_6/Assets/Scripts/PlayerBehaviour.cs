/*
 * Drives a 2D platformer character with sound. FixedUpdate samples a ground circle, sets
 * horizontal velocity and walking state, while Update handles the jump, shot, bomb drop and blink
 * timers. The ground flag written in FixedUpdate gates the jump and bomb logic in Update. An
 * airborne bomb clears the enemies on screen on the first grounded physics step. Life and coins
 * are static fields, and credits are stored in PlayerPrefs so they persist between sessions;
 * losing all life spends a credit and calls GameController.GameOver. Collisions and triggers apply
 * damage, the instant-death hazards, pickups and checkpoints, and the visibility callbacks
 * maintain the on-screen list the bomb sweeps.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Linq;

public class PlayerBehaviour : MonoBehaviour {

    // Constantes
    public float JumpForce;
    public float Speed;
    /// <summary>
    /// Downward force applied when the bomb is dropped.
    /// </summary>
    public float BombForce;
    // Referências
    public Transform PlayerMesh;
    private bool _facingRight = true;
    private int _jumpsLeft = 2;
    public GameObject Water;
    /// <summary>
    /// Stays at 0 or 1: a pickup counts only at zero, and each shot spends one.
    /// </summary>
    private int _shotsLeft;
    public float GroundRadius;
    /// <summary>
    /// Cooldown in seconds; a shot needs _currentTimeToShoot to equal this value.
    /// </summary>
    public float ShotRate;
    public float ShotForce;
    float _currentTimeToShoot;
    public float InvecibilityTime;
    /// <summary>
    /// Set when the air jump is spent, and cleared on landing.
    /// </summary>
    bool _doubleJump;
    bool _bomb;
    private bool _onTheFloor = true;
    bool _invencible;
    float _currentInvencibleTime;
    int _bombLeft;
    private bool _invincible;
    public LayerMask FloorLayer;
    public Transform CheckOnTheFloor;
    public GameObject JumpSmoke;

    /// <summary>
    /// Interval between visibility toggles during invincibility.
    /// </summary>
    public float ShineTime;
    private float _currentTimeToShine;

    private Animator _animator;

    /// <summary>
    /// Read from the Audio object in Start, so that object must carry an AudioPlayerController.
    /// </summary>
    private AudioPlayerController _soundPlayer;
    public GameObject Audio;


    // Global variables
    private static int _life;
    private static int _coins;
    private static int _credits;

    public static int Life
    {
        get { return _life; }
        set
        {
            // The value is clamped to 0..3. Every set that lands on zero spends a credit and calls
            // GameOver. From Life 1, Life-- gives 0, Credits drops from 3 to 2, and GameOver runs.
            _life = Mathf.Clamp(value, 0, 3);
            if (_life == 0)
            {
                Credits--;
                GameController.GameOver();
            }
        }
    }
    public static int Coins
    {
        get { return _coins; }
        set
        {
            _coins = value;
            // Only an exact 100 converts: 99 plus one becomes 0 coins and one more credit.
            if (_coins == 100)
            {
                _coins = 0;
                Credits++;
            }
        }
    }
    public static int Credits
    {
        get
        {
            // Seeds 3 credits the first time the key is missing, so a fresh install starts with
            // three.
            if (!PlayerPrefs.HasKey("Credits"))
            {
                PlayerPrefs.SetInt("Credits", 3);
            }
            return PlayerPrefs.GetInt("Credits");

        }
        set
        {
            // Writing through PlayerPrefs keeps the value between sessions.
            PlayerPrefs.SetInt("Credits", value); 
        }
    }


    /// <summary>
    /// Holds animator state 3 for three seconds, then clears _invincible and returns to state 0.
    /// </summary>
    IEnumerator HitToPlayer()
    {
        _animator.SetInteger("Player", 3);
        yield return new WaitForSeconds(3f);
        _invincible = false;
        _animator.SetInteger("Player", 0);
    }



	// Use this for initialization
	void Start () {

        _soundPlayer = Audio.GetComponent<AudioPlayerController>();
        // The Animator sits on the mesh child, not on this object.
        _animator = PlayerMesh.GetComponent<Animator>();

        // The timer starts full, so the first shot is immediate.
        _currentTimeToShoot = ShotRate;
        _shotsLeft = 0;
        _bombLeft = 0;
        // Setting 3 does not reach zero, so no credit is spent here.
        Life = 3;
        Coins = 0;
        _currentInvencibleTime = 0f;
        _currentTimeToShine = ShineTime;

        // When the checkpoint flag is set, the player respawns at the last saved checkpoint
        // position.
        if (GameController.Chekpoint)
        {
            transform.position = GameController.InitialPosition;
        }

	}


	// Update is called once per frame
	void Update () {

        //Count delta time to shoot
        _currentTimeToShoot += Time.deltaTime;
        // The clamp pins the timer at ShotRate so the equality test can succeed; with ShotRate
        // 0.5, after 0.6 s it reads 0.5.
        _currentTimeToShoot = Mathf.Clamp(_currentTimeToShoot, 0, ShotRate);


        // Check X key to shot
        if (Input.GetKeyDown(KeyCode.X)&& _currentTimeToShoot == ShotRate && _shotsLeft > 0)
        {
            Shoot();
        }

        if(_onTheFloor)
        {
            JumpSmoke.SetActive(false);
        }

        // Check Space key to jump
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Check if its on the floor or if there is no double jump
            if (_onTheFloor || !_doubleJump)
            {

                // Play jump sound
                _soundPlayer.PlaySound("Jump");

                JumpSmoke.SetActive(true);
                _animator.SetInteger("Player", 2);


                // Jump
                rigidbody2D.AddForce(new Vector2(0, JumpForce));
                // Is there no double jump available?
                if (!_doubleJump && !_onTheFloor)
                {
                    // Reached only for a jump started off the floor, so it spends the single air
                    // jump.
                    _doubleJump = true;
                    
                }
                // Cleared immediately, so a second press before the next physics step is treated
                // as the air jump.
                _onTheFloor = false;
            }
        }

        // Any airborne frame shows the jump state, including falling off a ledge without jumping.
        if (!_onTheFloor && _animator.GetInteger("Player") != 2)
        {
            _animator.SetInteger("Player", 2);
            
        }

        //  Invincibility logic

        if (_invencible)
        {
            _currentInvencibleTime = Mathf.Clamp(_currentInvencibleTime + Time.deltaTime, 0, InvecibilityTime);
            // Shine logic
            _currentTimeToShine = Mathf.Clamp(_currentTimeToShine + Time.deltaTime, 0, ShineTime);
            // Forced every invincible frame, so it overrides the walk and jump states until the
            // timer ends.
            _animator.SetInteger("Player", 3);
        }
        // Updates current shine time
        if (_invencible && _currentTimeToShine == ShineTime)
        {
            // The first toggle happens on the first invincible frame, because _currentTimeToShine
            // starts at ShineTime.
            PlayerMesh.renderer.active = !PlayerMesh.renderer.active;
            _currentTimeToShine = 0;
        }
        // Ends invincibility, resets the animator and forces the mesh visible whatever the toggle
        // parity.
        if (_currentInvencibleTime == InvecibilityTime)
        {

            _invencible = false;
            _animator.SetInteger("Player", 0);
            PlayerMesh.renderer.active = true;
            _currentInvencibleTime = 0;
            
        }


        // If Z is pressed and player is on the air and has the bomb powerup
        Bomb();

	}

    void FixedUpdate()
    {
        // Check if player is on the floor
        _onTheFloor = Physics2D.OverlapCircle(CheckOnTheFloor.position, GroundRadius, FloorLayer);
        // Player touched the floor
         print(_onTheFloor);
        if (_onTheFloor)
        {
            // Landing restores the air jump.
            _doubleJump = false;
        }
        // Check if player is on the floor and has bomb to spread negative energy
        if (_onTheFloor && _bomb)
        {
            // The bomb resolves on the first grounded physics step after the drop.
            _bomb = false;
            KillAllEnemysOnScreen();
        }

        float move = Input.GetAxis("Horizontal");

        if (move != 0 && _onTheFloor)
        {
            _animator.SetInteger("Player", 1);
           
        }
           

      

        // Walking on the floor requests the walk sound on every physics step.
        if (move != 0 && _onTheFloor)
        {
            _animator.SetInteger("Player", 1);
            _soundPlayer.PlaySound("Walk");
        }

        if (move == 0 && _onTheFloor)
        {
            _animator.SetInteger("Player", 0);
            
        }

        // The vertical velocity is kept, so jumps and gravity are unaffected.
        rigidbody2D.velocity = new Vector2(move * Speed, rigidbody2D.velocity.y);

      

        // Flip player mesh
        if ((move > 0 && !_facingRight) // moving to the right
            || (move < 0 && _facingRight)) // moving to the left
        {
            // Flips only when the input points against the current facing.
            Flip();
        }
    }


    void OnCollisionEnter2D(Collision2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Enemy":
                // Damage needs no active invincibility and an enemy not listed in KilledEnemys;
                // the hit starts the invincibility timer.
                if (!_invencible && !GameController.KilledEnemys.Contains(other.gameObject) )     
                {
                    Life--;
                    _invencible = true;
                    //Play hit sound
                    _soundPlayer.PlaySound("Hit");
                }
                break;
            case "Ball":
                // Ignores invincibility: any contact with a ball empties life, which triggers the
                // credit loss and GameOver.
                Life = 0;
                //Play hit sound
                _soundPlayer.PlaySound("Hit");
                break;

        }

    }




    void OnTriggerEnter2D(Collider2D other)
    {
        switch(other.gameObject.tag)
        {
            case "Coin":
                Coins++;
                // The clip plays at the player's position through a separate playback, so
                // deactivating the coin below does not stop it. The coin needs an AudioSource with
                // a clip.
                AudioSource.PlayClipAtPoint(other.audio.clip, transform.position);
                other.gameObject.SetActive(false);
                break;

            case "PowerUpBomb":
                // Taken only when no bomb is held; otherwise the pickup stays active.
                if (_bombLeft == 0)
                {
                    PowerUpController.PowerUpBomb = true;
                    AudioSource.PlayClipAtPoint(other.audio.clip, transform.position);
                    _bombLeft++;
                    other.gameObject.SetActive(false);
                }
                break;
            case "Enemy":
                // A listed enemy no longer costs life through the collision or Banana checks.
                GameController.KilledEnemys.Add(other.gameObject);
                break;
            case "Banana":
                // Banana is a trigger hazard that follows the same damage rule as an enemy
                // collision.
                if (!_invencible && !GameController.KilledEnemys.Contains(other.gameObject))
                {
                    Life--;
                    _invencible = true;
                    //Play hit sound
                    _soundPlayer.PlaySound("Hit");        
                }
                break;

            case "CheckPoint":
                GameController.InitialPosition = other.transform.position;
                // The checkpoint stays in the scene and is told to raise itself; entering it again
                // saves the same position again.
                other.GetComponent<CheckpointBehaviour>().GetUp();
                AudioSource.PlayClipAtPoint(other.audio.clip, transform.position);
                break;

            case "PowerUpShot":
                if (_shotsLeft == 0)
                {
                    PowerUpController.PowerUpShot = true;
                    AudioSource.PlayClipAtPoint(other.audio.clip, transform.position);
                    _shotsLeft++;
                    other.gameObject.SetActive(false);
                }
                break;

            case "Hole":
                // Falling into a hole empties life at once.
                Life = 0;
                break;

        }

   
    }
    void OnBecameVisible()
    {
        // Keeps GameobjectsOnScreen matching what the camera currently sees.
        GameController.GameobjectsOnScreen.Add(gameObject);
    }
    void OnBecameInvisible()
    {
        GameController.GameobjectsOnScreen.Remove(gameObject);
    }




    void Bomb()
    {
        // Needs the player in the air, a Z press and one held bomb. It arms _bomb, pushes down and
        // spends the bomb.
        if (!_onTheFloor && Input.GetKeyDown(KeyCode.Z) && _bombLeft == 1)
        {
            _bomb = true;
            rigidbody2D.AddForce(new Vector2(0, -BombForce));
            _bombLeft--;
            PowerUpController.PowerUpBomb = false;
        }
    }
    /// <summary>
    /// Spawns the Water prefab at the player, pushes it toward the facing side, spends the shot and
    /// restarts the cooldown.
    /// </summary>
    void Shoot()
    {
        PowerUpController.PowerUpShot = false;
        _shotsLeft--;
        // Reseting the time to shoot
        _currentTimeToShoot = 0;

        // Shoot logic

        GameObject shot = Instantiate(Water, transform.position, transform.rotation) as GameObject;
        shot.rigidbody2D.AddForce(new Vector2(_facingRight ? ShotForce : -ShotForce, 0));
    }
    /// <summary>
    /// Mirrors only the mesh's x scale, leaving the root transform unchanged.
    /// </summary>
    void Flip()
    {
        _facingRight = !_facingRight;
        Vector3 scale = PlayerMesh.localScale;
        scale.x *= -1;
        PlayerMesh.localScale = scale;
    }
    /// <summary>
    /// The filtered copy is iterated, so removing entries from GameobjectsOnScreen does not disturb
    /// the loop.
    /// </summary>
    void KillAllEnemysOnScreen()
    {
        //só mata os inimigos da fase atual
        var enemys = GameController.GameobjectsOnScreen.FindAll(item => item.tag == "Enemy").ToList();
        foreach (GameObject enemy in enemys)
        {
            GameController.GameobjectsOnScreen.Remove(enemy);
            Destroy(enemy);
        }
    }
}
