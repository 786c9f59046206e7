/*
 * Plays one of three assigned clips at this object's position when PlaySound gets the matching
 * name; any other name plays nothing. PlayClipAtPoint creates its own temporary source at that
 * position.
 */
using UnityEngine;


public class AudioPlayerController : MonoBehaviour
{
		
		AudioSource music;
		public AudioClip Walk;
		public AudioClip Jump;
		public AudioClip Hit;
		
		void Start ()
		{
				music = GetComponent<AudioSource> ();
		}

		public void PlaySound(string instruction){
				
			switch (instruction) {

			case "Jump":
					AudioSource.PlayClipAtPoint(Jump, this.transform.position);
					break;
			case "Walk":
					AudioSource.PlayClipAtPoint(Walk, this.transform.position);
					break;
			case "Hit":
					AudioSource.PlayClipAtPoint(Hit, this.transform.position);
					break;
			}

		}
		
}
