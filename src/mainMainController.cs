/*
 * Switches the main menu between its menu, options and selection panels, showing a small activity
 * indicator when play is pressed, and opens a store page for two buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMainController : MonoBehaviour {

	public GameObject menuPannel, optionPannel, selectionPannel;
	// Use this for initialization
	void Start () {
		
	}
	
	void PlayButton ()
	{
		ShowLoader ();
		menuPannel.SetActive (false);
		selectionPannel.SetActive (true);
	

	}

	void MoreApps()
	{
		
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");

	}
	void ShowLoader()
	{
		// The style is set before the indicator starts so it takes effect.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		
	}
	void OptionButton()
	{
		menuPannel.SetActive (false);
		optionPannel.SetActive (true);

	}
	/// <summary>
	/// Reverses OptionButton and returns from the options to the menu.
	/// </summary>
	void OptionRev()
	{
		menuPannel.SetActive (true);
		optionPannel.SetActive (false);
	}


	void Rateme()
	{
		// Opens the same store page as MoreApps.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}



}
