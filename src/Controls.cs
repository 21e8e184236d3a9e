/*
 * Handles input for a match round. Each frame, until a player wins, it sends keyboard and joystick
 * axes to the static Human and Snake controls. Player 1 drives whichever role player1IsHuman
 * names, and the other role is driven by player 2 or, in single-player mode, by timer-based
 * computer routines. Start reads GameMode and AI difficulty from PlayerPrefs, picks interval and
 * speed presets, and caches scene objects in statics. This lets Human call the static
 * SwitchPlayers, PointForHuman and PointForSnake after a win. A won round stops gameplay input
 * until SwitchPlayers swaps the roles and resets the rotations and camera.
 */
using System;
using System.Collections;
using UnityEngine;

public class Controls: MonoBehaviour
{
    /// <summary>
    /// Filled in Start and used by the attack coroutines to show a warning animation before the
    /// snake attacks.
    /// </summary>
    private static PackedSprite innerAttackWarningSprite;
    private static PackedSprite outerAttackWarningSprite;
	/// <summary>
	/// Human sets this when a round ends. While it is true, Update sends no gameplay input, and
	/// SwitchPlayers clears it.
	/// </summary>
	public static bool aPlayerWon;
	private static Transform humanTransform;
	private static Transform snakeTransform;
	/// <summary>
	/// Captured in Start so that SwitchPlayers can return both bodies to the pose they had when the
	/// round began.
	/// </summary>
	private static Quaternion humanDefaultRotation;
	private static Quaternion snakeDefaultRotation;
	public static bool player1IsHuman = true;
	private static ScoreManager scoreManager;
	/// <summary>
	/// Edge latches for the vertical axis: a held stick fires Jump or SwitchSide once, and the
	/// latch only re-arms when the axis returns to the dead zone.
	/// </summary>
	private bool humanJumpDown = false;
	private bool humanSwitchDown = false;

	/// <summary>
	/// True only when PlayerPrefs GameMode is 1. Any other value, including an unset key (read as
	/// 0), gives two-player mode.
	/// </summary>
	private bool singlePlayer;
	//-----AI Timers
	private float lastRunTime;
	/// <summary>
	/// Real-time stamps (Time.realtimeSinceStartup) of the computer's last action of each kind,
	/// compared against the matching interval.
	/// </summary>
	private float lastActionTime;
	private float lastSnakeActionTime;
	private float lastBiteTime;
	
	//-----AI Intervals
	private float runInterval;
	private float actionInterval;
	private float snakeActionInterval;
	private float snakeBiteInterval;
	/// <summary>
	/// Analog value the computer human passes to Human.Run every frame, in place of a stick
	/// reading.
	/// </summary>
	private float compRunSpeed;
	//-----
	
	//AI FOR HUMAN
	public float easyRunInterval = 0.3f;
	public float mediumRunInterval = 0.1f;
	public float hardRunInterval = 0.05f;
	//------------
	public float easyActionInterval = 2f;
	public float mediumActionInterval = 1.5f;
	public float hardActionInterval = 1f;
	//AI FOR SNAKE
	public float easySnakeActionInterval = 2f;
	public float mediumSnakeActionInterval = 1.5f;
	public float hardSnakeActionInterval = 1f;
	public float easySnakeBiteInterval = 1.5f;
	public float mediumSnakeBiteInterval = 1f;
	public float hardSnakeBiteInterval = 0.5f;
	//------------
	public float easyRunSpeed = 0.4f;
	public float mediuemRunSpeed = 0.6f;
	public float hardRunSpeed = 0.8f;

	void Start()
	{
		player1IsHuman = true;
		aPlayerWon = false;
		innerAttackWarningSprite = GameObject.Find("Inner Attack Warning").GetComponent<PackedSprite>();
		outerAttackWarningSprite = GameObject.Find("Outer Attack Warning").GetComponent<PackedSprite>();
		humanTransform = GameObject.Find("Human").GetComponent<Transform>();

        snakeTransform = GameObject.Find("SnakeParent").GetComponent<Transform>();
        humanDefaultRotation = humanTransform.rotation;
		snakeDefaultRotation = snakeTransform.rotation;
		scoreManager = GameObject.FindGameObjectWithTag("ScoreManager").GetComponent<ScoreManager>();
		if(PlayerPrefs.GetInt("GameMode") == 1)
		{
			singlePlayer = true;
		}
		else
		{
			singlePlayer = false;
		}
		//AI INIT 
		Debug.Log(PlayerPrefs.GetInt("AI"));
		// Difficulty 1, 2 or 3 selects the easy, medium or hard presets. Any other value leaves
		// every interval and compRunSpeed at zero.
		switch(PlayerPrefs.GetInt("AI"))
		{
		case 1:
			runInterval = easyRunInterval;
			actionInterval = easyActionInterval;
			snakeActionInterval = easySnakeActionInterval;
			snakeBiteInterval = easySnakeBiteInterval;
			compRunSpeed = easyRunSpeed;
			break;
		case 2:
			runInterval = mediumRunInterval;
			actionInterval = mediumActionInterval;
			snakeActionInterval = mediumSnakeActionInterval;
			snakeBiteInterval = mediumSnakeBiteInterval;
			compRunSpeed = mediuemRunSpeed;
			break;
		case 3:
			runInterval = hardRunInterval;
			actionInterval = hardActionInterval;
			snakeActionInterval = hardSnakeActionInterval;
			snakeBiteInterval = hardSnakeBiteInterval;
			compRunSpeed = hardRunSpeed;
			break;
		}
		// Starting all timers now makes the computer wait one full interval before its first move.
		lastActionTime = Time.realtimeSinceStartup;
		lastBiteTime = Time.realtimeSinceStartup;
		lastRunTime = Time.realtimeSinceStartup;
		lastSnakeActionTime = Time.realtimeSinceStartup;
	}
	
	void Update()
	{
        // When player1IsHuman is true, player 1 uses the "Player1" axes for the human, and the
        // snake goes to player 2 or the computer. Otherwise the roles swap, e.g. HumanControls(2)
        // together with SnakeControls(1).
        if (!aPlayerWon)
        {
            if (player1IsHuman)
            {
                HumanControls(1);
                if (!singlePlayer)
                {
                    SnakeControls(2);
                }
                else
                {
                    SnakeCompControls();
                }
            }
            else
            {
                if (!singlePlayer)
                {
                    HumanControls(2);
                }
                else
                {
                    HumanCompControls();
                }
                SnakeControls(1);
            }
        }
		// Checked even after a win, so the main menu can always be reached. A "Joystick" axis
		// above 0.1 counts the same as Escape.
		if(Input.GetKey(KeyCode.Escape) || Input.GetAxisRaw("Joystick") > 0.1f)
		{
			Application.LoadLevel("MainMenu");
		}
	}
	
	/// <summary>
	/// Called from Human's win coroutines after the point is scored. It flips which player controls
	/// the human, re-enables input, and restores the starting pose, camera and sprite for the next
	/// round.
	/// </summary>
	public static void SwitchPlayers()
	{
		aPlayerWon = false;
		if(player1IsHuman)
		{
			player1IsHuman = false;
		}
		else
		{
			player1IsHuman = true;
		}
		humanTransform.rotation = humanDefaultRotation;
		snakeTransform.rotation = snakeDefaultRotation;
		// The camera must be moved back because Human.Update pans it toward the human sprite while
		// aPlayerWon is true.
		Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        Snake.anim.Play("snake default");
        Human.sprite.Hide(false);
	}
	
	/// <summary>
	/// Maps the winning role to a player: if player 1 was the human, the point goes to p1Score,
	/// otherwise to p2Score. PointForSnake mirrors this.
	/// </summary>
	public static void PointForHuman()
	{
		if(player1IsHuman)
		{
			//Human wins
            scoreManager.p1Score++;
        }
		else
		{
			scoreManager.p2Score++;
        }
	}
	
	public static void PointForSnake()
	{
		if(player1IsHuman)
		{
			//Snake wins
            scoreManager.p2Score++;
		}
		else
		{
            scoreManager.p1Score++;
		}
	}

	/// <summary>
	/// Axis names are built from the player number, e.g. player 2 reads "Player2 Horizontal". All
	/// input is ignored while Human.hitBySpikes is set.
	/// </summary>
	private void HumanControls(int player)
	{
		if(!Human.hitBySpikes)
		{
			
			// Only positive horizontal input makes the human run. The keyboard axis takes priority
			// over the joystick axis, and its value becomes the speed factor passed to Human.Run.
			if(Input.GetAxisRaw("Player" + player + " Horizontal") > 0.1f)
			{
				Human.Run(Mathf.Abs(Input.GetAxisRaw("Player" + player + " Horizontal")));
			}
			else if(Input.GetAxisRaw("Player" + player + " Horizontal Joy") > 0.1f)
			{
                Human.Run(Mathf.Abs(Input.GetAxisRaw("Player" + player + " Horizontal Joy")));
			}
			else
			{
				Human.NotRunning();
			}
			
			
			// When both vertical axes sit inside the dead zone (-0.1 to 0.1), the jump and switch
			// latches re-arm.
			if(Input.GetAxisRaw("Player" + player + " Vertical") < 0.1 && Input.GetAxisRaw("Player" + player + " Vertical Joy Button") < 0.1 && Input.GetAxisRaw("Player" + player + " Vertical") > -0.1 && Input.GetAxisRaw("Player" + player + " Vertical Joy Button") > -0.1)
			{
				humanJumpDown = false;
				humanSwitchDown = false;
			}
			
			// Up starts a jump only when the latch is re-armed and the human is not already
			// jumping. Clearing humanSwitchDown lets a down press switch sides right after the
			// jump without first releasing the stick.
			if(!humanJumpDown && !Human.isJumping)
			{
				if(Input.GetAxisRaw("Player" + player + " Vertical") > 0.1 || Input.GetAxisRaw("Player" + player + " Vertical Joy Button") > 0.1)
				{
					humanJumpDown = true;
					humanSwitchDown = false;
					Human.Jump();
				}
			}
			
			// Down switches sides. Jumping does not block this, so the human can switch mid-jump.
			if(!humanSwitchDown)
			{
                if (Input.GetAxisRaw("Player" + player + " Vertical") < -0.1 || Input.GetAxisRaw("Player" + player + " Vertical Joy Button") < -0.1)
                {
                    humanSwitchDown = true;
                    humanJumpDown = false;
                    Human.SwitchSide();
                }
			}
		}
	}
	
	/// <summary>
	/// Snake input has no latches. Up starts the outer attack and down the inner attack, but only
	/// while neither attack flag is set. Horizontal input, or the "Vertical Joy Button" axis on a
	/// joystick, bites whenever Snake.isBiting is false.
	/// </summary>
	private void SnakeControls(int player)
	{
		if(!Snake.isAttackingInner && !Snake.isAttackingOuter)
		{
            if (Input.GetAxisRaw("Player" + player + " Vertical") > 0.1f || Input.GetAxisRaw("Player" + player + " Vertical Joy") > 0.1f)
            {
                StartCoroutine(OuterAttackCoroutine());
            }
            else if (Input.GetAxisRaw("Player" + player + " Vertical") < -0.1f || Input.GetAxisRaw("Player" + player + " Vertical Joy") < -0.1f)
            {
                StartCoroutine(InnerAttackCoroutine());
            }
		}
		
		if(!Snake.isBiting)
		{
			if(Input.GetAxisRaw("Player" + player + " Horizontal") > 0.1f || Input.GetAxisRaw("Player" + player + " Vertical Joy Button") > 0.1f)
			{
				Snake.BigBite();
			}
			else if(Input.GetAxisRaw("Player" + player + " Horizontal") < -0.1f || Input.GetAxisRaw("Player" + player + " Vertical Joy Button") < -0.1f)
			{
				Snake.SmallShockWaveBite();
			}
		}
	}

    /// <summary>
    /// The attack flag and start time are set at once, so neither SnakeControls nor
    /// SnakeCompControls can start a second attack. The warning animation is then shown for its own
    /// duration before Snake.OuterAttack is called.
    /// </summary>
    private IEnumerator OuterAttackCoroutine()
    {
        // Warning before attack
        Snake.isAttackingOuter = true;
        Snake.snakeAttackTime = Time.time;
        outerAttackWarningSprite.Hide(false);
        outerAttackWarningSprite.PlayAnim(0);
        float warningTime = outerAttackWarningSprite.GetCurAnim().GetDuration();
        yield return new WaitForSeconds(warningTime);
        outerAttackWarningSprite.Hide(true);
        Snake.OuterAttack();
        yield return null;

        // One frame after the attack, and only while the delay still equals 200, the delay is set
        // to the outer attack animation duration plus the warning time. For example, a 1 s warning
        // and a 2 s attack give 3.
        if (Snake.snakeOuterAttackDelay == 200)
        {
            Snake.snakeOuterAttackDelay = Snake.outerAttackSprite.GetCurAnim().GetDuration() + warningTime;
        }
    }

    /// <summary>
    /// Same sequence as OuterAttackCoroutine, but using the inner warning sprite, Snake.InnerAttack
    /// and snakeInnerAttackDelay.
    /// </summary>
    private IEnumerator InnerAttackCoroutine()
    {
        Snake.isAttackingInner = true;
        Snake.snakeAttackTime = Time.time;
        innerAttackWarningSprite.Hide(false);
        innerAttackWarningSprite.PlayAnim(0);
        float warningTime = innerAttackWarningSprite.GetCurAnim().GetDuration();
        yield return new WaitForSeconds(warningTime);
        innerAttackWarningSprite.Hide(true);
        Snake.InnerAttack();
        yield return null;

        if (Snake.snakeInnerAttackDelay == 200)
        {
            Snake.snakeInnerAttackDelay = Snake.innerAttackSprite.GetCurAnim().GetDuration() + warningTime;
        }
    }

	/// <summary>
	/// The computer human runs every frame at compRunSpeed. At most once per actionInterval, it
	/// switches sides while any snake attack is flagged, or jumps while any object tagged
	/// "shockwave" exists. The timer only resets when it acts.
	/// </summary>
	private void HumanCompControls()
	{
		Human.Run(Mathf.Abs(compRunSpeed));
		
		if(Time.realtimeSinceStartup - lastActionTime > actionInterval)
		{
			if(Snake.isAttackingInner || Snake.isAttackingOuter)
			{
				Human.SwitchSide();
				lastActionTime = Time.realtimeSinceStartup;
			}
			else
			{
				
				if(GameObject.FindGameObjectsWithTag("shockwave").Length > 0)
				{
					Human.Jump();
					lastActionTime = Time.realtimeSinceStartup;
				}
			}
		}
		
	}
	
	/// <summary>
	/// The computer snake bites after each snakeBiteInterval, choosing one of two bites at random
	/// (Range(0,2) returns 0 or 1). After each snakeActionInterval it attacks whichever side the
	/// human is on, outer or inner.
	/// </summary>
	private void SnakeCompControls()
	{
		if(Time.realtimeSinceStartup - lastBiteTime > snakeBiteInterval && !Snake.isBiting)
		{
			int randomInt = UnityEngine.Random.Range(0,2);
			if(randomInt == 0)
			{
				Snake.BigBite();
				lastBiteTime = Time.realtimeSinceStartup;
			}
			else if(randomInt == 1)
			{
				Snake.SmallShockWaveBite();
				lastBiteTime = Time.realtimeSinceStartup;
			}
		}
		if(Time.realtimeSinceStartup - lastSnakeActionTime > snakeActionInterval && !Snake.isAttackingInner && !Snake.isAttackingOuter)
		{
            if (Human.isOnOuterSnake)
            {
                StartCoroutine(OuterAttackCoroutine());
                lastSnakeActionTime = Time.realtimeSinceStartup;
            }
            else
            {
                StartCoroutine(InnerAttackCoroutine());
                lastSnakeActionTime = Time.realtimeSinceStartup;
            }
		}
	}
}
