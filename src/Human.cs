/*
 * Keeps the player character's state in statics so that Controls and the trigger callbacks can
 * drive it without a reference. Run, Jump and SwitchSide move and animate the human. Update
 * restores run speed after a shockwave, ends jumps on a timer, and checks every frame whether a
 * snake attack flag matches the human's side. Triggers decide the round: touching "human win", or
 * "snake win" during a bite, sets Controls.aPlayerWon and plays a win animation, then scores and
 * calls Controls.SwitchPlayers. Start must run before any static method, because it caches the
 * sprites, transform, clips and audio source they use.
 */
using UnityEngine;
using System.Collections;

public class Human : MonoBehaviour 
{
	public static PackedSprite sprite;
	private static PackedSprite spriteStab;
	private static PackedSprite spriteFall;
    private static GameObject spriteGO;
    private static GameObject spriteFallGO;
    private static Transform staticTransform;
	public static bool isOnOuterSnake = true;
	/// <summary>
	/// Speed is in degrees per second of rotation about the forward axis. A shockwave drops it to
	/// 10, and it climbs by 20 per second back to 40, so recovery takes 1.5 seconds.
	/// </summary>
	private static float minRunSpeed = 10f;
	private static float maxRunSpeed = 40f;
	private static float runSpeedIncrement = 20f;
	public static bool isJumping = false;
	public static bool isRunning = false;
	public static bool isDown = false;
	
	//POSITIONS
	private static float outsideYPosition = 0.4613478f;
	private static float insideYPosition = 0.25f;
	
	//SPRITES STUFF
	private static float jumpTime;
	/// <summary>
	/// Stays at -1 until the first Jump reads and caches the duration of the "Jump" animation.
	/// </summary>
	private static float jumpAnimationLength = -1f;
	
	//SPEED
	public static float currentRunSpeed;

	public static bool hitShockwave = false;
	public static bool hitBySpikes = false;
	
	//AUDIO
	public AudioClip _humanJump;
	public AudioClip _switchSides;
	public AudioClip _killSound;
	public AudioClip _snakeDeath;
	/// <summary>
	/// Static copies of the inspector clips, filled in Start, so that static methods can play them.
	/// </summary>
	public static AudioClip humanJump;
	public static AudioClip switchSides;
	public static AudioClip killSound;
	public static AudioClip snakeDeath;
	private static AudioSource audioSource;
	
	//ANIMATIONS
	private static Animation anim;

	// Use this for initialization
	void Start () 
    {
        /*PACKED SPRITES*/
        spriteGO = GameObject.Find("Human Animation");
        sprite = spriteGO.GetComponent<PackedSprite>();
        
        spriteStab = GameObject.Find("Human Stab Animation").GetComponent<PackedSprite>();
        spriteFallGO = GameObject.Find("Human Fall Animation");
        spriteFall = spriteFallGO.GetComponent<PackedSprite>();
		staticTransform = transform;
		// Statics outlive a scene reload, and the coroutine that clears hitBySpikes stops with it.
		isOnOuterSnake = true;
		hitBySpikes = false;
		
		//SPEED STUFF
		
		currentRunSpeed = maxRunSpeed;
		//AUDIO STUFF
		audioSource = GetComponent<AudioSource>();
		humanJump = _humanJump;
		switchSides = _switchSides;
		killSound = _killSound;
		snakeDeath = _snakeDeath;
		//ANIMATION
		anim = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckForAttack();
		// A shockwave hit sets speed straight to the minimum. Otherwise speed grows by a
		// frame-rate-independent amount each frame while it is below maxRunSpeed.
		if(hitShockwave)
		{
			Debug.Log("hit shockwave");
			hitShockwave = false;
			currentRunSpeed = minRunSpeed;
		}
		else if(currentRunSpeed < maxRunSpeed)
		{
			currentRunSpeed += runSpeedIncrement * Time.deltaTime;
		}

		// Jumps end by time rather than by animation events: isJumping clears once
		// jumpAnimationLength seconds have passed since Jump.
		if(isJumping && Time.time > jumpTime + jumpAnimationLength)
		{
			isJumping = false;
		}
		// After a win, the camera pans toward the human sprite at one unit per second until
		// SwitchPlayers puts it back.
		if(Controls.aPlayerWon)
		{
			Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, sprite.transform.position, Time.deltaTime); 
		}
	}
	
	/// <summary>
	/// Spikes hit when the active attack matches the human's side, e.g. an outer attack while
	/// isOnOuterSnake. While Snake.attackHitPlayer is true, no further hit is registered.
	/// </summary>
	public void CheckForAttack()
	{
		if(!Snake.attackHitPlayer)
		{
			if(isOnOuterSnake && Snake.isAttackingOuter || !isOnOuterSnake && Snake.isAttackingInner)
			{
				Snake.attackHitPlayer = true;
				hitBySpikes = true;
				StartCoroutine(HitBySpikeCoroutine());
			}
		}
	}
	
	public static void HideAll()
	{
		sprite.Hide(true);
		spriteFall.Hide(true);
		spriteStab.Hide(true);
	}
	
	/// <summary>
	/// Plays the fall clip and marks the human down, then plays clip 1 twice before clearing
	/// hitBySpikes, which re-enables HumanControls.
	/// </summary>
	public IEnumerator HitBySpikeCoroutine()
	{
		HideAll();
		spriteFall.Hide(false);
		spriteFall.PlayAnim(0);
		yield return new WaitForSeconds(spriteFall.GetCurAnim().GetDuration());
		isDown = true;
		spriteFall.PlayAnim(1);
		yield return new WaitForSeconds(spriteFall.GetCurAnim().GetLength());
		spriteFall.PlayAnim(1);
		yield return new WaitForSeconds(spriteFall.GetCurAnim().GetLength());
		hitBySpikes = false;
		Snake.attackHitPlayer = true;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if(!Controls.aPlayerWon)
		{
			// A shockwave only counts when the human is not jumping, which is why the computer
			// human jumps whenever a shockwave exists.
			if(other.tag == "shockwave" && !isJumping)
			{
				hitShockwave = true;
			}
			else if(other.tag == "human win") //Human wins
			{
                Controls.aPlayerWon = true;
                Debug.Log("Human Wins");
                HideAll();
                spriteStab.Hide(false);
                spriteStab.PlayAnim(0);
                StartCoroutine(HumanWinAnimationDelay());
			}
			else if(other.tag == "snake win" && Snake.isBiting) //Snake wins
			{
                Controls.aPlayerWon = true;
                Debug.Log("Snake Wins");
                HideAll();
                spriteFall.Hide(false);
                spriteFall.PlayAnim(0);
                Snake.PlayKillSound();
                StartCoroutine(SnakeWinAnimationDelay());
			}
		}
	}
	
	/// <summary>
	/// Waits for the fall clip, then for Snake.anim to stop, then one more second before the snake
	/// scores and the roles switch.
	/// </summary>
	private IEnumerator SnakeWinAnimationDelay()
	{
		yield return new WaitForSeconds(spriteFall.GetAnim("fall").GetDuration());
		spriteFall.Hide(true);
		while(Snake.anim.isPlaying)
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		
        Controls.PointForSnake();
		Controls.SwitchPlayers();
	}
	
	private IEnumerator HumanWinAnimationDelay()
	{
		// The kill sound, death sound and "snake die" animation start 1.5 seconds before the stab
		// clip ends, and those 1.5 seconds are waited out before scoring.
		yield return new WaitForSeconds(spriteStab.GetCurAnim().GetDuration() - 1.5f);
		PlayKillSound();
		PlayAudio(snakeDeath);
		Snake.anim.Play("snake die");
		yield return new WaitForSeconds(1.5f);
		HideAll();
		sprite.Hide(false);
		Controls.PointForHuman();
		Controls.SwitchPlayers();
    }
	
	public static void Run(float analog)
	{
		isRunning = true;
		// A positive analog value gives a negative angle, turning the human one way. For example,
		// input 1 at speed 40 and 60 fps turns it about 0.67 degrees per frame.
		staticTransform.RotateAround(staticTransform.position, Vector3.forward, analog * -currentRunSpeed * Time.deltaTime);
		if(!isJumping)
		{
			isDown = false;
			spriteFall.Hide(true);
			sprite.Hide(false);
			sprite.DoAnim("Run");
		}
	}
	
	public static void NotRunning()
	{
		isRunning = false;
		if(!isJumping && !isDown)
		{
			spriteFall.Hide(true);
			sprite.Hide(false);
			sprite.DoAnim("Idle");
		}
	}

	public static void SwitchSide()
	{
		// Flipping the Y scale of both the run and fall sprites puts the human upside down on the
		// other surface; MoveInner or MoveOuter then sets the matching Y position.
		spriteGO.transform.localScale = new Vector3(spriteGO.transform.localScale.x, -1 * spriteGO.transform.localScale.y, spriteGO.transform.localScale.z); //Flip Human Sprite
        spriteFallGO.transform.localScale = new Vector3(spriteFallGO.transform.localScale.x, -1 * spriteFallGO.transform.localScale.y, spriteFallGO.transform.localScale.z); //Flip Human Fall Sprite		
        if (isOnOuterSnake)
		{
			MoveInner();
		}
		else
		{
			MoveOuter();
		}
	}
	private static void MoveOuter()
	{
		isOnOuterSnake = true;
		PlaySwitchSound();
		spriteGO.transform.localPosition = new Vector3(spriteGO.transform.localPosition.x, outsideYPosition, spriteGO.transform.localPosition.z);
		spriteFallGO.transform.localPosition = new Vector3(spriteFallGO.transform.localPosition.x, outsideYPosition, spriteFallGO.transform.localPosition.z);
	}
	
	private static void MoveInner()
	{
		isOnOuterSnake = false;
		PlaySwitchSound();
		spriteGO.transform.localPosition = new Vector3(spriteGO.transform.localPosition.x, insideYPosition, spriteGO.transform.localPosition.z);
		spriteFallGO.transform.localPosition = new Vector3(spriteFallGO.transform.localPosition.x, insideYPosition, spriteFallGO.transform.localPosition.z);
	}

	public static void Jump()
	{
        if (jumpAnimationLength == -1f) 
        {
            jumpAnimationLength = sprite.GetAnim("Jump").GetDuration();
        }
		isJumping = true;
		jumpTime = Time.time;
		PlayJumpSound();
		sprite.DoAnim("Jump");
		// The transform animation depends on the side ("jump" or "jump inner"), while the sprite
		// plays "Jump" either way.
		if(isOnOuterSnake)
		{
			anim.Play("jump");
		}
		else
		{
			anim.Play("jump inner");
		}
		
	}
	
	public static void PlayJumpSound()
	{
		PlayAudio(humanJump);
	}
	public static void PlaySwitchSound()
	{
		PlayAudio(switchSides);
	}
	public static void PlayKillSound()
	{
		PlayAudio(killSound);
	}
	
	private static void PlayAudio(AudioClip clip)
	{
		audioSource.PlayOneShot(clip);
	}
}
