/*
 * Background cloud that drifts left at speed units per second while the player's game is unpaused
 * and turns around when it touches a Border trigger.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
		public float speed = 1.5f;
		private VNTankControls vnTankControls;
	
	
		// Use this for initialization
		void Start ()
		{
				vnTankControls = GameObject.Find ("TankPlayer").GetComponent<VNTankControls> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (!vnTankControls.paused) {
						transform.position += Vector3.left * speed * Time.deltaTime;
				}
		}

		void OnTriggerEnter2D (Collider2D collider)
		{
				if (collider.gameObject.CompareTag ("Border")) {
						// Each Border contact flips its direction.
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
