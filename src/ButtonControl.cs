/*
 * Runs one main-menu button. While its menu is enabled and this button is the selected one,
 * releasing Return or Fire1 plays the fire sound and sends index to the main menu manager.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour 
{	
	public Texture2D hover;
	public Texture2D mainTex;
	public bool buttonActive;
	public MenuControl menuController;
	public int index;
	private MainMenuManager mmm;	
	
	void Start()
	{
		 mmm = GameObject.FindGameObjectWithTag("MainMenuManager").GetComponent<MainMenuManager>();
	}
	
	void Update()
	{
		if(menuController.menuEnabled && buttonActive)
		{
			if(Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("Fire1"))
			{
				mmm.PlayButtonFire();
				mmm.HandleInput(index);
			}
		}
	}
	
	/// <summary>
	/// MenuControl calls this after changing buttonActive, so the renderer shows hover for the
	/// selected button and mainTex for the others.
	/// </summary>
	public void changeTexture()
	{
		if(buttonActive)
		{
			renderer.material.mainTexture = hover;
		}
		else
		{
			renderer.material.mainTexture = mainTex;
		}
	}
}
