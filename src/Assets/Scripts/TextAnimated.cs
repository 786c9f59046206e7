/*
 * Types str1 into this object's Text one character every 0.15 seconds and adds a space after each
 * word. When one of the listed words comes up, the text is cleared first, so the string appears as
 * a series of pages that each begin with one of those words.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextAnimated : MonoBehaviour
{
		
				public string str1;
		
				private Text instruction;
		
				IEnumerator AnimateText (string strComplete)
				{
						
						int i = 0;
						// Splitting on single spaces turns a doubled space into an empty word,
						// which adds only a space.
						var words = strComplete.Split (new [] { ' ' });
						foreach (var word in words) {
						
								// Matching is exact, so case and trailing punctuation must match,
								// as in "ajudar,".
								if (word.Equals ("na") ||
										               word.Equals ("ajudar,") ||
										               word.Equals ("poderá") ||
										               word.Equals ("golfinho") ||
										               word.Equals ("eles.") ||
										               word.Equals ("você") ||
										               word.Equals ("visto") ||
										               word.Equals ("quando") ||
										               word.Equals ("pegue") ||
										               word.Equals ("alto") ||
										               word.Equals ("irá")) {
										instruction.text = string.Empty;
								}
								
								for (i=0; i<word.Length; i++) {
										instruction.text += word [i];
										yield return new WaitForSeconds (.15f);
							
								}
		
								instruction.text += " ";
						}
		
				}
		
				void Start ()
				{
						instruction = GetComponent<Text> ();
			
						StartCoroutine (AnimateText (str1));
          
				}
}
