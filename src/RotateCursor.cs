/*
 * Plays an intro animation once, then spins the object about its own z axis after it finishes.
 */
using UnityEngine;


public class RotateCursor : MonoBehaviour {
	public float speed  = 5f;

	void Start(){
		GetComponent<Animation> ().Play ("themeLogoBringIn");
	}

	void Update () {

		if(!GetComponent<Animation>().isPlaying){
			// Turns speed degrees per second, so 5 at 60 fps is about 0.083 degrees a frame.
			transform.RotateAround(transform.position,Vector3.forward,Time.deltaTime*speed);
		}
	}

}
