/*
 * Grays out the two power-up icons until other scripts set the static flags, then restores the
 * original color. Both flags reset to false when this component starts.
 */
using UnityEngine;
using UnityEngine.UI;


public class PowerUpController : MonoBehaviour
{

		public static bool PowerUpShot;
		public static bool PowerUpBomb;


		
		private Image BackgroundShot;
		private Image BackgroundBomb;
		
	
		private Color NormalizeColor;
		private Image[] Backgrounds;
		
		void Start ()
		{
				PowerUpShot = false;
				PowerUpBomb = false;
				
				// Icons are picked out of the child Images by the exact names image_shot and
				// image_bomb.
				Backgrounds = GetComponentsInChildren<Image> ();
						
				for(int idx = 0; idx < Backgrounds.Length; idx++)
				{
						if(Backgrounds[idx].name == "image_shot")
						{
								BackgroundShot = Backgrounds[idx];
						}	

						if(Backgrounds[idx].name == "image_bomb")
						{
								BackgroundBomb = Backgrounds[idx];
						}
				}
				// The shot icon's starting color is used as the active color for both icons, so a
				// child named image_shot must exist.
				NormalizeColor = BackgroundShot.color;
				
   
		}

		void Update ()
		{
			
				if (PowerUpBomb) {
						BackgroundBomb.color = NormalizeColor;
				} else {
						BackgroundBomb.color = Color.gray;
				}

				
				if (PowerUpShot) {
						BackgroundShot.color = NormalizeColor;
				} else {
						BackgroundShot.color = Color.gray;
				}
                
            
        
		}
}
