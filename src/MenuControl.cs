/*
 * Runs one menu panel. While the menu is enabled and no panel animation is playing, up and down
 * input moves the selection, passing buttonActive from one button to the next and placing the
 * cursor on it. The bring-in and dismiss methods play named clips, then enable input after 0.5
 * seconds, or deactivate the whole object once the dismiss clip has finished.
 */
using UnityEngine;
using System.Collections;

public class MenuControl : MonoBehaviour 
{
	public ButtonControl[] buttons;
	public bool menuEnabled;
	public GameObject selectCursor;
	public string bringInForwardAnim;
	public string bringInBackAnim;
	public string dismissForwardAnim;
	public string dismissBackAnim;
	public MainMenuManager mmm;
	private Animation thisAnimation;
	/// <summary>
	/// Minimum real-time gap between two selection moves, so a held stick steps at most once per
	/// delay.
	/// </summary>
	public float delay = 0.5f;
	private float lastReadTime;
	private int currentIndex;
	private int maxIndex;
	
	void Start()
	{
		thisAnimation = GetComponent<Animation>();
		if(buttons.Length > 0)
		{
			buttons[0].buttonActive = true;
			buttons[0].changeTexture();
		}
		selectCursor.transform.localPosition = buttons[currentIndex].transform.localPosition;
		maxIndex = buttons.Length;
		currentIndex = 0;
	}
	
	void Update()
	{
		// Down moves to a higher index and stops at the last button; up moves toward index 0. The
		// stick thresholds differ: above 0.2 for down, below -0.25 for up.
		if(!thisAnimation.isPlaying && menuEnabled)
		{
			if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetAxis("Vertical") > 0.2f)
			{
				if(Time.realtimeSinceStartup - lastReadTime > delay)
				{
					lastReadTime = Time.realtimeSinceStartup;
					if(currentIndex < maxIndex -1)
					{
						buttons[currentIndex].buttonActive = false;
						buttons[currentIndex].changeTexture();
						currentIndex++;
						buttons[currentIndex].buttonActive = true;
						buttons[currentIndex].changeTexture();
						selectCursor.transform.localPosition = buttons[currentIndex].transform.localPosition;
						mmm.PlayButtonChange();
					}
				}
				
			}
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetAxis("Vertical") < -0.25f)
			{
				if(Time.realtimeSinceStartup - lastReadTime > delay)
				{
					lastReadTime = Time.realtimeSinceStartup;
					if(currentIndex > 0)
					{
						buttons[currentIndex].buttonActive = false;
						buttons[currentIndex].changeTexture();
						currentIndex--;
						buttons[currentIndex].buttonActive = true;
						buttons[currentIndex].changeTexture();
						selectCursor.transform.localPosition = buttons[currentIndex].transform.localPosition;
						mmm.PlayButtonChange();
					}
				}
			}
		}
	}
	
	public void BringInForward()
	{
		gameObject.SetActiveRecursively(true);
		thisAnimation.Play(bringInForwardAnim);
		// Input is enabled after a fixed 0.5 seconds, regardless of the clip's length.
		StartCoroutine(DelayEnable(0.5f));
	}
	
	public void DismissForward()
	{
		thisAnimation.Play(dismissForwardAnim);
		// After the dismiss clip's length, menuEnabled is cleared and the panel and its children
		// are deactivated.
		StartCoroutine(DelayDisable(thisAnimation.GetClip(dismissForwardAnim).length));
	}
	
	public void BringInBack()
	{
		gameObject.SetActiveRecursively(true);
		thisAnimation.Play(bringInBackAnim);
		StartCoroutine(DelayEnable(0.5f));
	}
	
	public void DismissBack()
	{
		thisAnimation.Play(dismissBackAnim);
		// The cursor is placed on the selected button before the panel leaves.
		selectCursor.transform.localPosition = buttons[currentIndex].transform.localPosition;
		StartCoroutine(DelayDisable(thisAnimation.GetClip(dismissBackAnim).length));
	}

	private IEnumerator DelayEnable(float time)
	{
		yield return new WaitForSeconds(time);
		menuEnabled = true;
	}
	private IEnumerator DelayDisable(float time)
	{
		yield return new WaitForSeconds(time);
		menuEnabled = false;
		gameObject.SetActiveRecursively(false);
	}
}
