/*
 * Activates Ball once, the first time the player mesh comes within 4 units. The _dropBall flag
 * stops it from happening again.
 */
using UnityEngine;

public class SpawnnerBehaviour : MonoBehaviour
{
		public Transform PlayerMesh;
		public GameObject Ball;
		private bool _dropBall;
		
		
		void Start ()
		{

		}
			
			
		void Update ()
		{
				if (!_dropBall && Vector3.Distance (this.transform.position, this.PlayerMesh.transform.position) <= 4) {
						_dropBall = true;
						Ball.SetActive (true);
				}
		
		}
		
}
