/*
 * Waits animationLength seconds in a coroutine, then loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	//Declare
	public float animationLength;

	// Define
	void Start () {
		StartCoroutine(waitToAdvance());
	}

	IEnumerator waitToAdvance() {
		yield return new WaitForSeconds(animationLength); 
		Application.LoadLevel("MainMenu");
	}
}
