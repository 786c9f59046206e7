/*
 * Copies the static coin count from PlayerBehaviour into this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsController : MonoBehaviour
{
		
		public Text Coins;

		void Start ()
		{
				Coins = GetComponent<Text>();
		}
		
		void Update ()
		{
				Coins.text = PlayerBehaviour.Coins.ToString ();

		}
}
