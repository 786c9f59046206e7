/*
 * Menu actions that load the scene named "Running" or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelController : MonoBehaviour
{
		
		public LevelController ()
		{
					
		}
        
		
        
		public void StartGame ()
		{
				Application.LoadLevel ("Running");
				
		}
		
		public void QuitGame ()
		{
				Application.Quit ();
				
		}
		
}
