/*
 * Coordinates the main menu. ButtonControl calls HandleInput with its button index, which
 * dismisses the current panel with its animation and then brings in another panel, starts a game,
 * quits, or goes back. Starting a game writes "AI" and "GameMode" to PlayerPrefs, which Controls
 * and ScoreManager read in the next scene, and loads "ouroboros".
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour 
{
	public MenuControl[] menus;
	public AudioClip buttonOver;
	public AudioClip buttonFire;
	public AudioClip panelWhoosh;
	private int currentMenu;
	private int previousMenu;
	
	void Start()
	{
		currentMenu = 0;
		previousMenu = -1;
	}
	
	void Update()
	{
		
	}
	
	public void BringInForwardMenu(int i)
	{
		menus[i].BringInForward();
	}
	
	/// <summary>
	/// Clearing menuEnabled here stops the panel's navigation and button input immediately, while
	/// MenuControl's delayed disable waits for the animation to finish.
	/// </summary>
	public void DismissForward(int i)
	{
		menus[i].DismissForward();
		menus[i].menuEnabled = false;
	}
	public void DismissBack(int i)
	{
		menus[i].DismissBack();
		menus[i].menuEnabled = false;
	}
	public void BringInBack(int i)
	{
		menus[i].BringInBack();
	}
	
	public void Play1PlayerEasy()
	{
		PlayerPrefs.SetInt("AI", 1);
		PlayerPrefs.SetInt("GameMode", 1);
		Application.LoadLevel("ouroboros");
	}
	public void Play1PlayerMedium()
	{
		PlayerPrefs.SetInt("AI", 2);
		PlayerPrefs.SetInt("GameMode", 1);
		Application.LoadLevel("ouroboros");
	}
	public void Play1PlayerHard()
	{
		PlayerPrefs.SetInt("AI", 3);
		PlayerPrefs.SetInt("GameMode", 1);
		Application.LoadLevel("ouroboros");
	}
	
	public bool IsMenuActive(int i)
	{
		return menus[i].menuEnabled;
	}
	
	/// <summary>
	/// Each case dismisses the panel its button sits on: indices 0 to 4 dismiss panel 0, 5 to 8
	/// panel 1, 9 panel 2 and 10 panel 3. Any other index does nothing.
	/// </summary>
	public void HandleInput(int i)
	{
		switch(i)
		{
		case 0: //Go forwards to 1 player or 2 player
			DismissForward(0);
			BringInForwardMenu(1);
			break;
		case 1: //Starts 2 Player Game
			DismissForward(0); 
			Go2Player();
			break;
		case 2: //Go forwards to menu 2
			DismissForward(0);
			BringInForwardMenu(2);
			break;
		case 3: //Go forwards to menu 3
			DismissForward(0);
			BringInForwardMenu(3);
			break;
		case 4: //Go Back and dont bring back in
			DismissBack(0);
			GameExit();
			break;
		case 5: //Start 1player EASY
			DismissForward(1);
			Play1PlayerEasy();
			break;
		case 6: //Start 1player MEDIUM
			DismissForward(1);
			Play1PlayerMedium();
			break;
		case 7: //Start1player HARD
			DismissForward(1);
			Play1PlayerHard();
			break;
		case 8: //Back to Main
			DismissBack(1);
			BringInBack(0);
			break;
		case 9: //also back
			DismissBack(2);
			BringInBack(0);
			break;
		case 10: //also also back
			DismissBack(3);
			BringInBack(0);
			break;
		}
	}
	
	public void Go2Player()
	{
		StartCoroutine(DelayFor2Player());
	}
	/// <summary>
	/// The 0.75-second wait lets the dismiss animation play before the scene changes. "AI" keeps
	/// whatever value was last stored.
	/// </summary>
	private IEnumerator DelayFor2Player()
	{
		yield return new WaitForSeconds(0.75f);
		PlayerPrefs.SetInt("GameMode", 2);
		Application.LoadLevel("ouroboros");
	}
	
	public void GameExit()
	{
		StartCoroutine(WaitForQuit());
	}
	/// <summary>
	/// The 1.5-second wait lets the back animation play before the application quits.
	/// </summary>
	private IEnumerator WaitForQuit()
	{
		yield return new WaitForSeconds(1.5f);
		Application.Quit();
	}
	
	public void PlayButtonFire()
	{
		audio.PlayOneShot(buttonFire);
	}
	public void PlayButtonChange()
	{
		audio.PlayOneShot(buttonOver);
	}
	public void PlayPanelWhoosh()
	{
		audio.PlayOneShot(panelWhoosh);
	}
}
