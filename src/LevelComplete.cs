/*
 * Drives the level-select screen. Each button carrying this script takes its number from its
 * GameObject name and is interactable only while that number is below the stored Level. A press
 * stores Levelup and loads build scene 3 asynchronously behind a loading panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour
{
    public int num;
	public AudioSource btnSound;
    UnityEngine.UI.Button myButton;
    public AdmobVNTIS_Interstitial admobInter;
    public GameObject levelPanel;
    public GameObject loadingPanel;


    void Awake()
    {
        if(GameObject.Find("AdmobVNTISInterstitialObject") != null)
        {
            admobInter = GameObject.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>();
        }
		if (gameObject.GetComponent<Button>())
		{
		    myButton = GetComponent<Button>();
		    // The button's name must parse as an integer, or int.Parse throws during Awake.
		    num = int.Parse(myButton.name);
		}
    }
    void Start()
        {
		if (myButton)
			{
			 if (num < PlayerPrefs.GetInt("Level"))
				{
				  myButton.interactable = true;
				}
				else
				{
				   myButton.interactable = false;
				}
			}
        }
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void BtnControl(int level)
	{
	 
	if (PlayerPrefs.GetInt("sound") == 1)
             {
                 btnSound.Play();
             }
        levelPanel.SetActive(false);
        loadingPanel.SetActive(true);
        Application.LoadLevelAsync(3);
        // Levelup is written in the same call that starts the load, before the loaded scene's
        // GameStart reads it.
        PlayerPrefs.SetInt("Levelup", level);
	}
	
	public void BtnBack(string btnback)
        {

            if (PlayerPrefs.GetInt("sound") == 1)
            {
                btnSound.Play();
            }
            if (btnback == "back")
            {
                Application.LoadLevel(0);
                admobInter.showInterstitial();
            }

        }
}
