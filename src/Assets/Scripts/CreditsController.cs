/*
 * Shows PlayerBehaviour.Credits every frame, clamped to 0–9999, so a value of -1 displays as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsController : MonoBehaviour
{
		Text Credits;
		void Start ()
		{
				Credits = GetComponent<Text>();
				
		}
		
		void Update ()
		{
				Credits.text = Mathf.Clamp(PlayerBehaviour.Credits, 0, 9999).ToString();

		}
}
