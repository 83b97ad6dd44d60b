/*
 * Stages each level's opening in a scene that holds every level. Awake switches on Levels[Levelup]
 * and hides the player, joystick and shoot button. GetReady then shows that level's intro camera,
 * asks the GameManager to place the player, and after a per-level delay hands control over. Every
 * array here is indexed by the stored Levelup, so each needs an entry for every level played, and
 * the static Waypoints.inPlayerInRange is held false through the intro and set true when control
 * starts.
 */
using UnityEngine;
using System.Collections;

public class GameStart : MonoBehaviour
{
       public Camera[] myStartSceneCamera;
       
       public GameObject[] PlayerCarCamera;
       public GameObject[] MyPlayerCar;
       public GameObject[] Levels;
       public GameObject playerJoyStick;
       public GameObject Player;
       public GameObject ShootButton;

    // Use this for initialization
    void Awake()
    {

     // Awake runs before Start, so the chosen level is active before GetReady begins; a Levelup
     // outside Levels throws.
     Levels[PlayerPrefs.GetInt("Levelup")].SetActive(true);
       
     Player.SetActive(false);
     playerJoyStick.SetActive(false);
      ShootButton.SetActive(false);
    }
	
	
    void Start()
    {
	  StartCoroutine(GetReady());
    }
	
	IEnumerator GetReady()
	{
	Player.SetActive(false);
     playerJoyStick.SetActive(false);
	 Waypoints.inPlayerInRange = false;
      ShootButton.SetActive(false);
		myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(true);
          PlayerCarCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);

         // Levelup 0 waits 15 s before calling playerPosition; levels 1 to 5 call it first and
         // then wait 9, 6, 7, 8 and 8 s, so their player is placed and the sliders sized before
         // control appears.
         if (PlayerPrefs.GetInt("Levelup") == 0)//0
          {
             yield return new WaitForSeconds(15f);
              GameObject.Find("GameManager").SendMessage("playerPosition");
              Player.SetActive(true);
              playerJoyStick.SetActive(true);
			  ShootButton.SetActive(true);
              // Only the intro camera is switched off here; the car camera was already turned off
              // at the top of GetReady.
              myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			  Waypoints.inPlayerInRange = true;
          }
          else if (PlayerPrefs.GetInt("Levelup") == 1)//1
          {
              GameObject.Find("GameManager").SendMessage("playerPosition");
              yield return new WaitForSeconds(9f);
              Player.SetActive(true);
              playerJoyStick.SetActive(true);
			  ShootButton.SetActive(true);
              myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			  Waypoints.inPlayerInRange = true;

          }
          else if (PlayerPrefs.GetInt("Levelup") == 2)//2
          {
              GameObject.Find("GameManager").SendMessage("playerPosition");
              yield return new WaitForSeconds(6f);
              Player.SetActive(true);
              playerJoyStick.SetActive(true);
			  ShootButton.SetActive(true);
              myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			  Waypoints.inPlayerInRange = true;
          }
          else if (PlayerPrefs.GetInt("Levelup") == 3)//3
          {
              GameObject.Find("GameManager").SendMessage("playerPosition");
              yield return new WaitForSeconds(7f);

              Player.SetActive(true);
              playerJoyStick.SetActive(true);
			  ShootButton.SetActive(true);
              myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			  Waypoints.inPlayerInRange = true;
          }
          else if (PlayerPrefs.GetInt("Levelup") == 4)//4
          {
              GameObject.Find("GameManager").SendMessage("playerPosition");
              yield return new WaitForSeconds(8f);
              Player.SetActive(true);
              playerJoyStick.SetActive(true);
			  ShootButton.SetActive(true);
              myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			  Waypoints.inPlayerInRange = true;
          }
          else if (PlayerPrefs.GetInt("Levelup") == 5)//5
          {

              GameObject.Find("GameManager").SendMessage("playerPosition");
              yield return new WaitForSeconds(8f);
              Player.SetActive(true);
              playerJoyStick.SetActive(true);
			  ShootButton.SetActive(true);
              myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			  Waypoints.inPlayerInRange = true;
          }
	
	}
	
	/// <summary>
	/// After 12 s this hides the car camera, enables the player and joystick and places the player,
	/// without touching the shoot button or the waypoint flag.
	/// </summary>
	IEnumerator PlayerCarAnimation()
	{
	    yield return new WaitForSeconds(12f);
		 PlayerCarCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
              Player.SetActive(true);
              playerJoyStick.SetActive(true);
              GameObject.Find("GameManager").SendMessage("playerPosition");
	}

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Swaps Levels[level-1] for Levels[level], so level must be at least 1. GetReady reads Levelup
    /// from PlayerPrefs, not this argument, so Levelup should already hold level for its cameras
    /// and delays to match; playerPosition runs here and again inside GetReady.
    /// </summary>
    public void ChangeLevel(int level)
    {

      Levels[level-1].SetActive(false);
      Levels[level].SetActive(true);
      	
		 GameObject.Find("GameManager").SendMessage("playerPosition");
		StartCoroutine(GetReady());
		
    }

}
