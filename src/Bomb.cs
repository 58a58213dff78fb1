/*
 * Rolling bomb that drifts left while the game is unpaused, turns back on touching anything but
 * the player or a player rocket, and explodes on those.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
		public Animator anim;
		public AudioClip bomnExplosion;
		public float damageAmount = 30f;
		public float speed = 1.5f;
		public float rotation = -5f;
		private VNTankControls vnTankControls;

		void Start ()
		{
				anim = GetComponent<Animator> ();
				bomnExplosion = Resources.Load ("Sounds/bomb_explosion") as AudioClip;
				vnTankControls = GameObject.Find ("TankPlayer").GetComponent<VNTankControls> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (!vnTankControls.paused) {
						transform.position += Vector3.left * speed * Time.deltaTime;
						transform.Rotate (0, 0, rotation);
				}
		}

		void OnTriggerEnter2D (Collider2D collider)
		{
				if (collider.gameObject.CompareTag ("PlayerTank") || collider.gameObject.CompareTag ("player_rocket")) {
						// Checking the status first keeps a second hit during the explosion from
						// replaying the sound.
						if (anim != null && anim.GetInteger ("status") != 1) {
								anim.SetInteger ("status", 1);
								AudioSource.PlayClipAtPoint (bomnExplosion, transform.position);
						}
				} else {
						// Flipping the sign reverses travel; a second such contact sends it left
						// again.
						speed = -speed;
				}
		}
	
		void DestroyBomb ()
		{
				Destroy (this.gameObject);
		}

		void DisableCollider ()
		{
				collider.enabled = false;
		}
}
