/*
 * Spins this object clockwise around its own position at rotationSpeed degrees per second, fading
 * the child sprite's alpha from 1 to 0 over one full turn, then destroys itself.
 */
using UnityEngine;

public class Shockwave : MonoBehaviour {

	float rotationSpeed = 80;
	private PackedSprite sprite;
	private float rotationAmount;
	private float totalRotationAmount;
	private float alpha;
	// Use this for initialization
	void Start () {
		sprite = transform.Find("Shockwave Animation").GetComponent<PackedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		rotationAmount = -rotationSpeed * Time.deltaTime;
		transform.RotateAround(transform.position, Vector3.forward, rotationAmount);
		totalRotationAmount += rotationAmount;
		// Alpha equals 1 plus totalRotationAmount over 360; after 180 degrees (2.25 s at speed 80)
		// it is 0.5, and 0 at -360.
		alpha = (-360 - totalRotationAmount)/-360;
		sprite.SetColor(new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha));
		if (totalRotationAmount <= -360) {
			Destroy(gameObject);
		}
	}
}
