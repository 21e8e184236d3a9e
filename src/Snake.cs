/*
 * Drives a snake's bites and spike attacks through static methods and flags, so other scripts can
 * trigger them without holding an instance. Start copies this instance's sprites, prefab, clips,
 * audio source and parent transform into static fields, which the static methods then use. Each
 * bite or attack sets a flag and stamps a time, and Update clears the flag once its delay has
 * passed.
 */
using UnityEngine;

public class Snake : MonoBehaviour {

	//Declare
	public static float snakeInnerAttackDelay = 200;
	/// <summary>
	/// Delays are in seconds, compared with Time.time in Update; at 200, an attack flag stays set
	/// for 200 seconds after snakeAttackTime unless ResetAttack runs sooner.
	/// </summary>
	public static float snakeOuterAttackDelay = 200;
	/// <summary>
	/// Overwritten by each bite: 0.75 for BigBite and 0.5 for SmallShockWaveBite.
	/// </summary>
	public static float snakeBiteDelay = .5f;
	/// <summary>
	/// Set to false when an attack starts and back to true by ResetAttack.
	/// </summary>
	public static bool attackHitPlayer = true;
	private static PackedSprite sprite;
	public static PackedSprite innerAttackSprite;
	public static PackedSprite outerAttackSprite;
	public GameObject shockwavePrefab;
	private static GameObject staticShockwavePrefabRef; 
	private static Transform staticTransformRef;


	//Some big booleans
	public static bool isAttackingOuter;
	public static bool isAttackingInner;
	public static bool isBiting;
	public static float snakeBiteTime;
	public static float snakeAttackTime;

	//AUDIO STUFFS
	public AudioClip _spikeSound;
	public AudioClip _shockwaveSound;
	public AudioClip _bigBiteSound;
	public AudioClip _killSound;
	public static AudioClip spikeSound;
	public static AudioClip shockwaveSound;
	public static AudioClip bigBiteSound;
	public static AudioClip killSound;
	private static AudioSource audioSource;
	private static Transform parentTransform;
	public static Animation anim;
	// Define
	void Start () {
		// Static fields are shared by every Snake, so the last instance to run Start supplies the
		// references all static calls use.
		sprite = GetComponent<PackedSprite>();
		staticTransformRef = transform;
		innerAttackSprite = GameObject.Find("Inner Attack").GetComponent<PackedSprite>();
		outerAttackSprite = GameObject.Find("Outer Attack").GetComponent<PackedSprite>();
		staticShockwavePrefabRef = shockwavePrefab; //Just requires a reference to a prefab
		audioSource = GetComponent<AudioSource>();
		spikeSound = _spikeSound;
		shockwaveSound = _shockwaveSound;
		bigBiteSound = _bigBiteSound;
		killSound = _killSound;
		anim = GetComponent<Animation>();
		parentTransform = transform.parent;
		anim = transform.parent.GetComponent<Animation>();
		// An attack left running by a scene reload would otherwise block the next one.
		ResetAttack();
	}
	
	// Do Loopy Stuff
	void Update () 
	{
		// A BigBite at Time.time 10 is reset on the first frame after 10.75.
		if (isBiting && Time.time > snakeBiteTime+snakeBiteDelay) 
		{
			ResetBite();
		}
		// Each attack kind is checked against its own delay, and both share the one start time.
		if ((isAttackingInner && Time.time > snakeAttackTime+snakeInnerAttackDelay) || (isAttackingOuter && Time.time > snakeAttackTime+snakeOuterAttackDelay))
		{
			ResetAttack();
		}
	}

	// Plays the default animation
	// Use this for resetting the sprites animation
	public static void PlayDefaultAnimation()
	{
		sprite.Hide (false);
	}

	//These functions encapsulate resetting and activating all the attacks
	public static void ResetAttack() 
	{
		attackHitPlayer = true;
		isAttackingInner = false;
		isAttackingOuter = false;
		PlayDefaultAnimation();
	}
	public static void OuterAttack() 
	{
		attackHitPlayer = false;
		isAttackingOuter = true;
		outerAttackSprite.Hide (false);
		outerAttackSprite.PlayAnim(0);
		PlaySpikeSound();
	}
	public static void InnerAttack() 
	{
		attackHitPlayer = false;
		isAttackingInner = true;
		innerAttackSprite.Hide (false);
		innerAttackSprite.PlayAnim(0);
		PlaySpikeSound();
	}
	public static void ResetBite() 
	{
		isBiting = false;
		PlayDefaultAnimation();
	}
	
	// This one is a bit bigger because we want certain bites to be more
	// complex that others
	public static void BigBite() 
	{
		isBiting = true;
		snakeBiteTime = Time.time;
		snakeBiteDelay = .75f;
		// ResetBite does not rotate back, so each big bite leaves the snake turned another 30
		// degrees clockwise.
		parentTransform.RotateAround(parentTransform.position, Vector3.forward, -30);
		anim.Play ("snake big bite");
		sprite.Hide(false);
		PlayBigBiteSound();
	}
	public static void SmallShockWaveBite() 
	{
		isBiting = true;
		snakeBiteTime = Time.time;
		snakeBiteDelay = .5f;
		// Turns the snake 10 degrees clockwise, which ResetBite does not undo.
		parentTransform.RotateAround(parentTransform.position, Vector3.forward, -10);
		anim.Play ("smallBite");
		sprite.Hide(false);
		// The shockwave spawns at the snake's position, turned 150 degrees past its z angle, then
		// spins and fades by itself.
		Instantiate(
			staticShockwavePrefabRef, 
			parentTransform.position, 
			Quaternion.Euler(new Vector3(
				parentTransform.eulerAngles.x,
				parentTransform.eulerAngles.y,
				parentTransform.eulerAngles.z+150f)));
		PlayShockwaveSound();
	}

	//Really simple, for the sound effects
	public static void PlayBigBiteSound()
	{
		PlayAudio(bigBiteSound);
	}
	public static void PlayShockwaveSound()
	{
		PlayAudio(shockwaveSound);
	}
	public static void PlaySpikeSound()
	{
		PlayAudio(spikeSound);
	}
	public static void PlayKillSound()
	{
		PlayAudio(killSound);
	}
	private static void PlayAudio(AudioClip clip)
	{
		// PlayOneShot lets a new clip overlap one still playing on the same source.
		audioSource.PlayOneShot(clip);
	}
}
