/*
 * Shows one icon per remaining life by switching three objects on or off each frame from
 * PlayerBehaviour.Life. Values outside 0 to 3 match no branch, so the icons keep whatever state
 * they last had.
 */
using UnityEngine;

public class LifeController : MonoBehaviour
{
        
		public GameObject Life01;
		public GameObject Life02;
		public GameObject Life03;
		
		
		void Update ()
		{
				if (PlayerBehaviour.Life == 3) {
						Life01.SetActive (true);
						Life02.SetActive (true);
						Life03.SetActive (true);
                        
				} else if (PlayerBehaviour.Life == 2) {
						Life01.SetActive (true);
						Life02.SetActive (true);
						Life03.SetActive (false);
                        
				} else if (PlayerBehaviour.Life == 1) {
						Life01.SetActive (true);
						Life02.SetActive (false);
						Life03.SetActive (false);
                        
				} else if (PlayerBehaviour.Life == 0) {
						Life01.SetActive (false);
						Life02.SetActive (false);
						Life03.SetActive (false);
				}
				
		}
}
