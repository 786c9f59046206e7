/*
 * Handlers for UI buttons. Starting a new game or quitting to scene 0 wipes all PlayerPrefs,
 * including any saved checkpoint, while restarting loads scene 1 and keeps them.
 */
using UnityEngine;

public class ButtonEvents : MonoBehaviour
{
		
	public void StartGame(){

			
			PlayerPrefs.DeleteAll ();
			Application.LoadLevel (1);
				
		}
		
		public void RestartGame ()
		{				
			Application.LoadLevel (1);
				
		}
		
		public void QuitGame ()
		{
			PlayerPrefs.DeleteAll ();
			Application.LoadLevel (0);
				
		}
		
		public void ExitGame ()
		{
				Application.Quit ();
				
		}
    
	
	

	
}
