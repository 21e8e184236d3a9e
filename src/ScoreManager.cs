/*
 * Draws both scores in the bottom corners on each GUI pass. Controls increments p1Score and
 * p2Score, and the second label reads "Computer" when GameMode is 1.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour 
{
	public int p1Score;
	public int p2Score;
	public Font myFont;
	private GUIStyle myStyle;
	string player1Label = "Player 1";
	string player2Label;
	
	
	void Start()
	{
		if(PlayerPrefs.GetInt("GameMode") == 1)
		{
			player2Label = "Computer";
		}
		else
		{
			player2Label = "Player 2";
		}
		myStyle = new GUIStyle();
		myStyle.font = myFont;
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(60, Screen.height - 60, 250, 50), player1Label + ": " + p1Score, myStyle);
		GUI.Label(new Rect(Screen.width - 260, Screen.height - 60, 250, 50), player2Label + ": " + p2Score, myStyle);
		
	}
}
