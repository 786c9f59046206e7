/*
 * Holds static state that other scripts share: objects currently on screen, killed enemies,
 * points, and a checkpoint position kept in PlayerPrefs. GameOver detaches the camera, hides the
 * player and reveals the GameOver object.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
		
		public static List<GameObject> GameobjectsOnScreen = new List<GameObject> ();
		public Transform InitialMesh;	
		
		public static int GamePoints {
				get; set;
		}
		
		public static bool Chekpoint{
				// A checkpoint exists once InitialPosition has been set, because its setter writes
				// this flag as 1. StartGame and QuitGame in ButtonEvents clear it with DeleteAll.
				get{ return (PlayerPrefs.GetInt("Checkpoint",0) != 0);}
		}

		public static List<GameObject> KilledEnemys = new List<GameObject>();
		       
		public static Vector3 InitialPosition {
                
				// Without a checkpoint, the spawn point is the origin.
				get { return (Chekpoint)?new Vector3(PlayerPrefs.GetFloat("PX"), PlayerPrefs.GetFloat("PY"),PlayerPrefs.GetFloat("PZ")):Vector3.zero; }
                set { 
                    PlayerPrefs.SetInt("Checkpoint",1);
                    PlayerPrefs.SetFloat("PX",value.x); 
                    PlayerPrefs.SetFloat("PY",value.y);  
                    PlayerPrefs.SetFloat("PZ",value.z);}
        }
        
        public static void GameOver ()
		{
                
				// The camera is detached before the player is deactivated, so it stays active even
				// if it is a child of the player.
				GameObject.Find ("Main Camera").transform.parent = null;
				GameObject.FindGameObjectWithTag ("Player").SetActive (false);
          	
                
				// GameObject.Find skips inactive objects, so the hidden GameOver object is found
				// through Resources.FindObjectsOfTypeAll, which includes them.
				var o = Resources.FindObjectsOfTypeAll<GameObject> ();
				GameObject gb = o.FirstOrDefault (item => item.tag == "GameOver");
				gb.SetActive (true);
                        
				// Credits of -1 disables the restart button on the game-over screen.
				if (PlayerBehaviour.Credits == -1)
                        GameObject.FindGameObjectWithTag("GameOver").GetComponentsInChildren<Button>().First( item => item.tag == "btnRestart").enabled = false;
				
		}
		
		void Start ()
		{
				
		}
			
			
		void Update ()
		{
				
		}
}
