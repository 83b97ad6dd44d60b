/*
 * Runs one level's match state and keeps it in PlayerPrefs: "Levelup" picks the level being
 * played, and "Level" is the unlock mark that level-select buttons compare against. GameStart
 * sends playerPosition to place the player and size both sliders. CalculatePlayerHealth lowers
 * health and, on the hit that crosses zero, starts the two-second GameOver sequence. Each kill
 * arrives from EnemyDie as EnemyCount, which steps the count and tells WaveManager to advance at
 * set thresholds; at the level total it may raise Level and opens the completion menu. Menus live
 * in menues by index, the coroutines that open one freeze Time.timeScale, and UnLoadMenu restores
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameManagerS : MonoBehaviour
{
    int TotalEnemy;
    /// <summary>
    /// Kills counted in the current level; EnemyCount compares it to exact thresholds and sets it
    /// back to 0 when the level total is reached.
    /// </summary>
    int EnemyCounter;
    public Slider PlayerHealth;
    
    public Slider EnemyHealth;
	public GameObject player;
	public GameObject[] PlayerPoints;
    public AdmobVNTIS_Interstitial admobInter;
    public GameObject[] menues;
    /// <summary>
    /// Player health, lowered by each hit and never restored in this script; playerPosition copies
    /// its current value into the slider's max, so the bar starts full.
    /// </summary>
    public float health = 200;
	/// <summary>
	/// Kill total for the current Levelup, written by playerPosition and used as the enemy slider's
	/// max and start value.
	/// </summary>
	int target_enemy;

    void Awake()
    {
    }
	
    void Start()
    {
	  // PlayerPrefs.GetInt returns 0 for a missing key, so a first run stores Level 2;
	  // LevelComplete enables only buttons whose number is below Level, so buttons 0 and 1 start
	  // unlocked.
	  if(PlayerPrefs.GetInt("Level") == 0)
      {
       PlayerPrefs.SetInt("Level", 2);
      }
       if(GameObject.Find("AdmobVNTISInterstitialObject") != null)
       {
         // When the named interstitial object exists it replaces the Inspector value; otherwise
         // admobInter may stay null, which is why each show call here is guarded.
         admobInter = GameObject.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>();
       }
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // GameObject.Find sees only active objects, so Escape quits only while a MainMenu
            // object is active or the loaded scene is named MainMenu; elsewhere it does nothing.
            if (GameObject.Find("MainMenu") || Application.loadedLevelName == "MainMenu")
            {
                Application.Quit();
            }
        }
    }
    public void CalculatePlayerHealth(float damage)
    {
        
		health -= damage;
        // The slider shows raw health against the max set in playerPosition; e.g. 200 health after
        // a 30-point hit shows 170.
        PlayerHealth.value  = health;
		Debug.Log(health);
        // Only the hit that takes health below zero starts the sequence (health + damage is the
        // health before it), and an active GameOver object stops it once that menu shows.
        if(health < 0 && health + damage >= 0 && !GameObject.Find("GameOver"))
        {
            StartCoroutine(GameOver());
            // The interstitial shows at once, while the game-over menu waits two seconds in the
            // coroutine.
            if (admobInter != null)
            {
                admobInter.showInterstitial();
            }

        }
    }
    IEnumerator GameOver()
    {
        // WaitForSeconds runs on scaled time, so a pause that sets Time.timeScale to 0 holds this
        // delay until play resumes.
        yield return new WaitForSeconds(2f);
        LoadMenu(2);
        // Time is frozen only after index 2 is active, so the menu stays shown over a stopped
        // game; UnLoadMenu is what sets the scale back to 1.
        Time.timeScale = 0;
    }
    public  void LoadMenu(int index)
    {
        // Judging by the callers, index 1 is the panel the pause button opens, 2 the game-over
        // panel and 3 the level-complete panel; an index past the array's end throws.
        menues[index].SetActiveRecursively(true);
    }
    public void UnLoadMenu(int index)
    {
        menues[index].SetActiveRecursively(false);
        Time.timeScale = 1;
    }
    public void EnemyCount(int enemy)
    {
        // EnemyDie sends 1 per kill, and the enemy slider drops by the same amount, so it counts
        // down from target_enemy; e.g. with Levelup 1 it starts at 12 and reads 8 after the fourth
        // kill, as the second wave is called.
        EnemyCounter += enemy;
        EnemyHealth.value  -= enemy;
        
        Debug.Log("EnemyCounter == " + EnemyCounter);
        // Kill thresholds per Levelup: waves advance every 3, 4, 5, 5, 6, 6 kills, and the level
        // completes at 9, 12, 15, 15, 18, 18. Other Levelup values never advance.
        if (PlayerPrefs.GetInt("Levelup") == 0)
        {
            // Thresholds are matched exactly, so each one fires only on the single kill that
            // reaches it.
            if (EnemyCounter == 3)
            {
                Debug.Log("first way completed");
                // WaveManager hides the current wave and reveals the next after its own delay.
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 6)
            {
                Debug.Log("second Wave");
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 9)
            {
                // Resetting first means kills after completion start a fresh count rather than
                // running past the level total.
                EnemyCounter = 0;
                Debug.Log(PlayerPrefs.GetInt("Level"));
                // Unlock step; the Debug.Log calls on either side show Level before and after it.
                PlayerPrefSet();
                Debug.Log(PlayerPrefs.GetInt("Level"));
                StartCoroutine(Menu());
                
                if (admobInter != null)
                {
                    admobInter.showInterstitial();
                }
            }
            
        }
        else if (PlayerPrefs.GetInt("Levelup") == 1)
        {
            if (EnemyCounter == 4)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 8)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 12)
            {
                EnemyCounter = 0;
                PlayerPrefSet();
                StartCoroutine(Menu());

                if (admobInter != null)
                {
                    admobInter.showInterstitial();
                }
            }
        }

        else if (PlayerPrefs.GetInt("Levelup") == 2)
        {
            if (EnemyCounter == 5)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 10)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 15)
            {
                EnemyCounter = 0;
                PlayerPrefSet();
                StartCoroutine(Menu());

                if (admobInter != null)
                {
                    admobInter.showInterstitial();
                }
            }
            
        }

        else if (PlayerPrefs.GetInt("Levelup") == 3)
        {
            if (EnemyCounter == 5)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 10)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 15)
            {
                EnemyCounter = 0;
                PlayerPrefSet();
                StartCoroutine(Menu());

                if (admobInter != null)
                {
                    admobInter.showInterstitial();
                }
            }

        }

        else if (PlayerPrefs.GetInt("Levelup") == 4)
        {
            if (EnemyCounter == 6)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 12)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 18)
            {
                EnemyCounter = 0;
                PlayerPrefSet();
                StartCoroutine(Menu());

                if (admobInter != null)
                {
                    admobInter.showInterstitial();
                }
            }
            
        }

        else if (PlayerPrefs.GetInt("Levelup") == 5)
        {
            if (EnemyCounter == 6)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 12)
            {
                GameObject.Find("WaveManager").GetComponent<WaveManager>().SendMessage("nextWave");
            }
            else if (EnemyCounter == 18)
            {
                EnemyCounter = 0;
                PlayerPrefSet();
                // This last branch shows no interstitial directly; Menu still shows one on iPhone.
                StartCoroutine(Menu());
            }
            
        }
        
    }

    void PlayerPrefSet()
    {
        // Level goes up by one only when it is exactly two above the level just finished; e.g.
        // Level 2 after Levelup 0 becomes 3, while replaying Levelup 0 with Level 3 (gap 3), or
        // finishing with Level at or below Levelup, changes nothing.
        if (PlayerPrefs.GetInt("Levelup") < PlayerPrefs.GetInt("Level"))
        {
            if (PlayerPrefs.GetInt("Level") - PlayerPrefs.GetInt("Levelup") == 2)
            {
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            }
        }
    }

    IEnumerator Menu()
    {
        // On iPhone an interstitial is shown here, before the three-second wait, on top of any the
        // caller showed.
        if (Application.platform == RuntimePlatform.IPhonePlayer && admobInter != null)
        {
            admobInter.showInterstitial();
        }
        yield return new WaitForSeconds(3f);
        // The completion panel then freezes the game; UIController's Next button hides it again
        // with UnLoadMenu(3).
        LoadMenu(3);
        Time.timeScale = 0;
    }
	
	/// <summary>
	/// GameStart sends this by name, sometimes twice for one start (from ChangeLevel and then
	/// inside GetReady). It enables the player, sets target_enemy and the enemy slider for Levelup
	/// 0 to 5, and moves the player to PlayerPoints[Levelup] for 1 to 5. It always refills the
	/// health slider from health; any other Levelup leaves the enemy slider and position as they
	/// were.
	/// </summary>
	public void playerPosition()
	{
	 player.SetActive(true);
	  
	  if (PlayerPrefs.GetInt("Levelup") == 0)
            {
              target_enemy = 9;
	          EnemyHealth.maxValue = target_enemy; 
	          EnemyHealth.value = target_enemy;
            }

      // This is a separate if rather than else-if, but the values are exclusive so only one branch
      // runs; Levelup 0 keeps the player where the scene placed it.
      if (PlayerPrefs.GetInt("Levelup") == 1)
      {
          target_enemy = 12;
	          EnemyHealth.maxValue = target_enemy; 
	          EnemyHealth.value = target_enemy;
          // Copying x, y and z gives the same point as the marker's position; PlayerPoints needs
          // entries up to index 5.
          player.transform.position = new Vector3(PlayerPoints[1].transform.position.x, PlayerPoints[1].transform.position.y, PlayerPoints[1].transform.position.z);
      }

      else if (PlayerPrefs.GetInt("Levelup") == 2)
      {
          target_enemy = 15;
	          EnemyHealth.maxValue = target_enemy; 
	          EnemyHealth.value = target_enemy;
          player.transform.position = new Vector3(PlayerPoints[2].transform.position.x, PlayerPoints[2].transform.position.y, PlayerPoints[2].transform.position.z);
      }

      else if (PlayerPrefs.GetInt("Levelup") == 3)
      {
          target_enemy = 15;
	          EnemyHealth.maxValue = target_enemy; 
	          EnemyHealth.value = target_enemy;
          player.transform.position = new Vector3(PlayerPoints[3].transform.position.x, PlayerPoints[3].transform.position.y, PlayerPoints[3].transform.position.z);
      }

      else if (PlayerPrefs.GetInt("Levelup") == 4)
      {
          target_enemy = 18;
	          EnemyHealth.maxValue = target_enemy; 
	          EnemyHealth.value = target_enemy;
          player.transform.position = new Vector3(PlayerPoints[4].transform.position.x, PlayerPoints[4].transform.position.y, PlayerPoints[4].transform.position.z);
      }

      else if (PlayerPrefs.GetInt("Levelup") == 5)
      {
          target_enemy = 18;
	          EnemyHealth.maxValue = target_enemy; 
	          EnemyHealth.value = target_enemy;
          player.transform.position = new Vector3(PlayerPoints[5].transform.position.x, PlayerPoints[5].transform.position.y, PlayerPoints[5].transform.position.z);
      }
	  // health is not reset here, so the bar's max is whatever health remains at the time of the
	  // call.
	  PlayerHealth.maxValue = health;
	  PlayerHealth.value = health;
	}
	

}
