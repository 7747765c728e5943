/*
 * Raises a Text's font size by 20 points for enlargeAfter seconds, then shrinks it smoothly back
 * to its original size in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enlarge : MonoBehaviour {
	Text text;
	float enlarge;
	int originalFontSize;
	public float enlargeAfter; 
	public bool atStart;
	
	void Start(){
		if (atStart) {
			text = GetComponent<Text>();
			originalFontSize = text.fontSize;
			text.fontSize += 20;
			Invoke("EnlargeText", enlargeAfter);
		}
	}
	
	public void StartEnlarge(){
		text = GetComponent<Text>();
		originalFontSize = text.fontSize;
		text.fontSize += 20;
		Invoke("EnlargeText", enlargeAfter); 
	}
	
	private void EnlargeText(){
		enlarge = 20;
	}
	
	void Update(){
		// Idle until Start or StartEnlarge has fetched the Text, and while the enlargeAfter delay runs.
		if (text && !IsInvoking("EnlargeText")) {
			if(text.fontSize > originalFontSize){
				// Shrinks by 25 points per second, so the 20-point boost is gone after about 0.8
				// seconds; the int cast drops the fraction, so the size equals the original once
				// enlarge falls below 1.
				enlarge -= 0.5f *Time.deltaTime*50;
				text.fontSize = originalFontSize + (int)enlarge;
			}else{
				text.fontSize = originalFontSize; 
			}
		}
	}
}
