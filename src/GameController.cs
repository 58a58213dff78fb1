/*
 * Draws a restart button while the player tank is dead and reloads the current scene when it is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	private GameObject player;
	private VNTankControls vnTankControls;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("TankPlayer");
		vnTankControls = player.GetComponent<VNTankControls>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI()
	{
		DisplayRestartButton ();
	}

	void DisplayRestartButton()
	{
		if (vnTankControls.dead) {
			// Starting at 35% with 30% width centres the button horizontally; it sits 45% down and
			// is 10% tall.
			Rect buttonRect = new Rect (Screen.width * 0.35f, Screen.height * 0.45f,
			                           Screen.width * 0.3f, Screen.height * 0.1f);

			if (GUI.Button (buttonRect, "Tap to restart!")) {
				Application.LoadLevel (Application.loadedLevelName);
			}
		}
	}
}
