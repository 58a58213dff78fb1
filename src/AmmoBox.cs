/*
 * Ammo crate that switches its animation on landing and when a player rocket hits it, and on
 * removal adds ammo to the player's selected weapon. It relies on the object named TankPlayer
 * existing when Start runs.
 */
using UnityEngine;

public class AmmoBox : MonoBehaviour
{

		private VNTankControls playerScript;
		private Animator animator;
		//ground checker
		public LayerMask groundCheckLayerMask;
		public Transform groundCheckTransform;
		private bool grounded;

		// Use this for initialization
		void Start ()
		{
				GameObject go = GameObject.Find ("TankPlayer");
				playerScript = go.GetComponent<VNTankControls> ();
				animator = this.gameObject.GetComponent<Animator> ();
		}
	
		// Update is called once per frame
		void FixedUpdate ()
		{
				UpdateGroundedStatus ();

				// grounded is cleared right after use, so the next physics step sets it afresh
				// from the linecast.
				if (grounded == true) {
						animator.SetInteger ("status", 2);
						grounded = false;
				}
		}

		void DestroyBox ()
		{
				int number = 0;
				string choose = playerScript.selectedWeapon;
				if (choose == "homing_rocket") {
						// Integer Random.Range excludes its maximum, so this adds 15 to 19; the
						// others add 5 to 7 and 30 to 34, and any other weapon adds 0.
						number = Random.Range (15, 20);
				} else if (choose == "weapon_09_green_grenade") {
						number = Random.Range (5, 8);
				} else if (choose == "weapon_16_surprise_stones") {
						number = Random.Range (30, 35);
				}
				playerScript.selectedWeaponNumber += number;
				PlayerPrefs.SetInt (choose, playerScript.selectedWeaponNumber);
				playerScript.selectedWeaponNumberText.text = playerScript.selectedWeaponNumber.ToString ();

				Destroy (this.gameObject);
		}

		//老办法检测贴地
		void UpdateGroundedStatus ()
		{
				grounded = Physics2D.Linecast (transform.position, groundCheckTransform.position, 1 << LayerMask.NameToLayer ("Ground"));
		}

		void OnTriggerEnter2D (Collider2D collider)
		{
				if (collider.gameObject.CompareTag ("player_rocket")) {
						animator.SetInteger ("status", 1);
						Debug.Log ("xxx");
				}
		}
}
