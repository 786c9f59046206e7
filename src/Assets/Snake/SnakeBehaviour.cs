/*
 * Moves an enemy sideways, turning around at flip walls or when it bumps another enemy, and kills
 * it when the player or a player shot touches it. Its direction is stored only in the sign of the
 * mesh's x scale. While visible, it keeps itself in GameController's list of objects on screen.
 */
using UnityEngine;
using System.Collections;

public class SnakeBehaviour : MonoBehaviour
{
		
		public float Speed;
		public Transform Mesh;

		public bool FacingRight {
				// A negative x scale means facing right, so FixedUpdate then moves at +Speed.
				get{ return Mesh.localScale.x < 0; }
		}


		private Animator animator;
		
		IEnumerator  Die ()
		{

				// Waits for the length of the state that animator layer 0 is in when Die begins,
				// then destroys the enemy.
				yield return new WaitForSeconds (animator.GetCurrentAnimatorStateInfo (0).length);
				Destroy (this.gameObject);
		}
		
		
		void Start ()
		{
				animator = GetComponentInChildren<Animator> ();
		}
			
			
		void Update ()
		{
				
		}
	
		void FixedUpdate ()
		{
				
				// The vertical velocity is kept so gravity still acts; only the horizontal speed
				// is set on each physics step.
				this.rigidbody2D.velocity = new Vector3 (FacingRight ? Speed : -Speed, this.rigidbody2D.velocity.y);
		}
	
	
		
		void OnTriggerEnter2D (Collider2D other)
		{
				
				switch (other.gameObject.tag) {
						
				case "WallForEnemyFlip":
						Vector3 tempScaleWall = Mesh.localScale;
						// Flipping the x scale both mirrors the sprite and reverses the direction
						// read by FacingRight.
						tempScaleWall.x *= -1;
						Mesh.localScale = tempScaleWall;
						break;
				case "Player":
				case "PlayerShot":
						animator.SetInteger ("Kill",1);

						AudioSource.PlayClipAtPoint(this.audio.clip, this.transform.position);
						
						StartCoroutine(Die ());
						break;
				}       
				
		}
	
		void OnCollisionEnter2D (Collision2D other)
		{
				switch (other.gameObject.tag) {
				case "Enemy":
					Vector3 tempScale = Mesh.localScale;
						tempScale.x *= -1;
						Mesh.localScale = tempScale;
						break;
				}
				
		}
		
		void OnBecameVisible ()
		{
				GameController.GameobjectsOnScreen.Add (this.gameObject);
		}
		
		void OnBecameInvisible ()
		{
				GameController.GameobjectsOnScreen.Remove (this.gameObject);
		}
}
