using UnityEngine;

public class HudController : MonoBehaviour {
	
	public GameObject JoyStick;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Both hud handlers have empty bodies, so calling them changes nothing.
	/// </summary>
	public void hide_hund()
	{
	}
	
	public void show_hud()
	{
	}


}
