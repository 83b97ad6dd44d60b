/*
 * Shared UI script for the menu and game scenes. Awake applies the stored music and sound choices,
 * writing the toggles only on build scene 0, and Start restores normal time and fetches the ad
 * objects. BtnControl routes a button name by whichever menu object is active, checked in the
 * order MainMenu, PauseMenu, GameOver, LevelUp, with the in-game HUD as the fallback. It opens or
 * closes GameManager menus by index through SendMessage. ToggleMusic and ToggleSound store the
 * choices that every button press and the next Awake read back.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{

      public Toggle Tmusic;
      public AudioSource Musix;    

      public Toggle Sounds;
      public AudioSource btnSound;
    
     public AdmobVNTIS admobBanner;
     public AdmobVNTIS_Interstitial admobInter;
    
     void Awake()
    {
        CheckSoundToggle();
        // A missing "music" key reads as 0, so music starts off until the toggle is turned on; the
        // "sound" key behaves the same.
        if (PlayerPrefs.GetInt("music") == 1)
        {

            // The toggles are written only on scene 0, while the music source is started or
            // stopped in every scene.
            if (Application.loadedLevel == 0)
            {
                Tmusic.isOn = true;
            }

           Musix.Play();
        }
        else
        {
            if (Application.loadedLevel == 0)
            {
                Tmusic.isOn = false;
            }

            Musix.Stop();
        }

        
    }
     void CheckSoundToggle()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            if (Application.loadedLevel == 0)
            {
                Sounds.isOn = true;
            }
     
        }
        else
        {
            if (Application.loadedLevel == 0)
            {
                Sounds.isOn = false;
            }
   
        }
    }
      public void BtnControl(string btnName)
        {
            // GameObject.Find sees only active objects, so the first active menu in this chain
            // decides what a name means; "Retry" and "Main" act differently under PauseMenu,
            // GameOver and LevelUp.
            if (GameObject.Find("MainMenu"))
            {
                if (btnName == "Play")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();
                    }
                    Application.LoadLevel("LevelSelection");
                    if (admobInter != null)
                    {
                        admobInter.showInterstitial();
                    }
                }
                else if (btnName == "Rate")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();
                    }
                   Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.frontier.sniper.combat");
                }
                else if (btnName == "More")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();
                    }
                   Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Developer&hl=en");
                }

            }
            else if (GameObject.Find("PauseMenu"))
            {
                if (btnName == "Resume")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();
                    }
                    GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                    Time.timeScale = 1;
                }
                else if (btnName == "Retry")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();
                    }
                    // Time.timeScale is global and survives a scene load, so it is set back to 1
                    // before the current scene reloads; Levelup is untouched, so the same level
                    // replays.
                    Time.timeScale = 1;
                    GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                    Application.LoadLevelAsync(Application.loadedLevel);

                }
                else if (btnName == "Main")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();
                    }
                    if (admobInter != null)
                    {
                        admobInter.showInterstitial();
                    }
                    Time.timeScale = 1;
                    GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                    Application.LoadLevelAsync(0);

                }

            }
            else if(GameObject.Find("GameOver")) 
            {
            
             if (btnName == "Retry")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();

                    }
                    Time.timeScale = 1;
                    GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                    Application.LoadLevelAsync(Application.loadedLevel);
                }
                else if (btnName == "Main")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();

                    }
                    // This path leaves Time.timeScale at 0; Start in any scene carrying this
                    // script sets it back to 1.
                    Application.LoadLevel("MainMenu");
                    if (admobInter != null)
                    {
                        admobInter.showInterstitial();

                    }

                }
            
            
            }
            else if (GameObject.Find("LevelUp"))
            {
                
                Debug.Log("Level complete");
                 if (btnName == "Next")
                {
                    if (admobInter != null)
                    {
                        admobInter.showInterstitial();
                    }
                    
                    // Levelup 5 is the last level GameManagerS handles, so Next from it returns to
                    // scene 0; otherwise Levelup rises by one and scene Level1 reloads, where
                    // GameStart activates the new level. Next only steps Levelup and does not
                    // check the Level unlock mark.
                    if (PlayerPrefs.GetInt("Levelup") == 5)
                    {

                        Application.LoadLevel(0);
                    }
                    else
                    {
                     // UnLoadMenu(3) hides the completion panel and sets Time.timeScale back to 1
                     // before the load.
                     GameObject.Find("GameManager").SendMessage("UnLoadMenu", 3);
                    
                     PlayerPrefs.SetInt("Levelup", PlayerPrefs.GetInt("Levelup") + 1);
                    
                     Application.LoadLevel("Level1");
                    }

                }
               else if (btnName == "Main")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();
                    }
                    Debug.Log("main button press");
                    Application.LoadLevel("MainMenu");
                    if (admobInter != null)
                    {
                        admobInter.showInterstitial();
                    }
                }
                else if (btnName == "Retrys")
                {
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        btnSound.Play();
                    }
                    Time.timeScale = 1;
                    GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                    Application.LoadLevelAsync(Application.loadedLevel);
                }
                
            }
            else
            {
                // In the HUD fallback the click sound plays for any button name, not only Pause.
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    btnSound.Play();
                }
                if (btnName == "Pause")
                {
                    
                    if (admobInter != null)
                    {
                        admobInter.showInterstitial();
                    }
                    if (GameObject.Find("PauseMenu") || GameObject.Find("LevelUp") || GameObject.Find("GameOver"))
                    {
                        return;
                    }
                    
                     if (Application.platform == RuntimePlatform.IPhonePlayer && admobInter != null)
                    {
                        admobInter.showInterstitial();
                    }
                    // Index 1 is the same panel Resume hides with UnLoadMenu(1); time stays
                    // stopped until it is closed.
                    GameObject.Find("GameManager").SendMessage("LoadMenu", 1);
                    Time.timeScale = 0;


                }
            }
        }
      /// <summary>
      /// Pause keeps the playback position, so turning music back on resumes where it left off;
      /// Awake uses Stop instead.
      /// </summary>
      public void ToggleMusic()
      {
          if (Tmusic.isOn)
          {
              PlayerPrefs.SetInt("music", 1);
              Musix.Play();
          }
          else
          {
              PlayerPrefs.SetInt("music", 0);
              Musix.Pause();
          }
      }
      /// <summary>
      /// Only the preference changes; each button reads "sound" at press time, so the new choice
      /// applies to the next click.
      /// </summary>
      public void ToggleSound()
      {
          if (Sounds.isOn)
          {
              PlayerPrefs.SetInt("sound", 1);
              
          }
          else
          {
              PlayerPrefs.SetInt("sound", 0);
              
          }
      }
	  void Start()
	  {
	    // Time is reset here because a menu path such as GameOver's Main can load a scene while
	    // timeScale is still 0.
	    Time.timeScale = 1;

		if(GameObject.Find("AdmobVNTISInterstitialObject") != null)
        {
            // A found interstitial object replaces the Inspector value; without one, admobInter
            // keeps what was assigned, which may be null.
            admobInter = GameObject.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>();
        }

        if (GameObject.Find("AdmobVNTISObject") != null)
        {
            admobBanner = GameObject.Find("AdmobVNTISObject").GetComponent<AdmobVNTIS>();
            // The banner is requested on every scene start that has this script and finds the
            // banner object.
            admobBanner.showBanner();
        }
	  }
      
}
