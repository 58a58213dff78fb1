/*
 * Enemy tank that, once near the screen, keeps its barrel aimed at the object named TankPlayer and
 * fires on a timer, can drive toward the side its horizontal scale faces, and after death plays
 * its death animation and awards coins. Update handles aiming, shooting and death, and FixedUpdate
 * the driving; both stop while the game is paused, and shooting, aiming and driving also stop once
 * the player is dead.
 */
using UnityEngine;

public class EnemyTank : MonoBehaviour
{
		public Animator animator;
		public float speed = 1.5f;
		//Gun
		public GameObject bullet;
		public GameObject barrel;
		public GameObject bulletPosition;
		bool moving;
		Vector3 initialPosition, movePosition;
		float angleInDegrees;
		//Time to repeat shot
		public float shotTime1 = 4f;
		public float health = 100f;
		public int coins = 10;
		public bool dead;
	
		private float shotCountdown;
		public bool isMove;
		private GameObject target;
		private int speedOfBullet = 500;
		private VNTankControls vnTankControls;
		

		// Use this for initialization
		void Start ()
		{
				target = GameObject.Find ("TankPlayer");
				shotCountdown = shotTime1;
				gameObject.GetComponent<Animator> ();
				vnTankControls = target.GetComponent<VNTankControls> ();
				if (isMove) {
						animator.SetInteger ("status", 2);
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (!vnTankControls.paused) {
						if (!dead && !vnTankControls.dead) {
								// Acts only while the tank's screen x is under 1.3 screen widths,
								// so tanks start shooting a little before they scroll into view.
								if (Camera.main.WorldToScreenPoint (transform.position).x < 1.3 * Screen.width) {
										
										shotCountdown -= Time.deltaTime;
						
										if (shotCountdown <= 0) {
												fireBullet ();
												// Resetting to the full period drops any overshoot;
												// with shotTime1 of 4 the tank fires about every 4
												// seconds of on-screen time.
												shotCountdown = shotTime1;
										}
						
										FindTarget ();
								}
						} else if (dead && !vnTankControls.dead) {
								animator.SetInteger ("status", 1);
								GameObject.Destroy (barrel);
						}
				}
		}

		void FixedUpdate()
		{
				if (!vnTankControls.paused) {
						if(isMove && !vnTankControls.dead)
						{
							// Only a scale x of exactly 1 or -1 moves the tank: 1 drives left, -1
							// drives right, anything else stays put.
							if (this.transform.localScale.x == 1) {
								transform.position += Vector3.left * speed * Time.deltaTime;
							} else if (this.transform.localScale.x == -1) {
								transform.position += Vector3.right * speed * Time.deltaTime;
							}
						}
				}
		}

		void OnTriggerEnter2D (Collider2D collider)
		{
				if (collider.gameObject.CompareTag ("player_rocket") && !this.gameObject.CompareTag("enemy_gun")) {
						this.transform.position = new Vector2 (this.transform.position.x + 0.1f, this.transform.position.y + 0.1f);
				}
		}

		void FindTarget ()
		{
				moving = true;
				initialPosition = target.transform.position;
				// Atan2 of barrel minus target points from target to barrel. Bullets travel along
				// -right, so they head toward the target.
				angleInDegrees = Mathf.Rad2Deg * Mathf.Atan2 (-initialPosition.y + barrel.transform.position.y, -initialPosition.x + barrel.transform.position.x);
				barrel.transform.eulerAngles = new Vector3 (0, 0, angleInDegrees);
		
				if (moving && barrel != null) {		
						movePosition = target.transform.position;
						float angle = Mathf.Atan2 (barrel.transform.position.y - initialPosition.y, barrel.transform.position.x - initialPosition.x);
						float angle2 = Mathf.Atan2 (barrel.transform.position.y - movePosition.y, barrel.transform.position.x - movePosition.x);
						angleInDegrees = Mathf.Rad2Deg * (angle2 - angle);
						
						barrel.transform.eulerAngles += new Vector3 (0, 0, angleInDegrees);
						
						initialPosition = movePosition;
				}
		}
	
		void fireBullet ()
		{
				Vector3 bulletPos = bulletPosition.transform.position;
				bulletPos.z = 0;
				moving = false;
				GameObject go = (GameObject)Instantiate (bullet, bulletPos, Quaternion.identity);
		
				Vector3 shotDirection = barrel.transform.eulerAngles;
				go.transform.eulerAngles = shotDirection;
		
				Vector3 direction = -go.transform.right;
				// With speedOfBullet at 500 the push is 750 force units along the barrel's aim.
				go.rigidbody2D.AddForce (direction * speedOfBullet * 1.5f);
		}

		void DestroyTank ()
		{
				// Destroy takes effect at the end of the frame, so the reward lines below still
				// run.
				Destroy (this.gameObject);
				vnTankControls.coins += coins;
				vnTankControls.coinsLabel.text = vnTankControls.coins.ToString ();
				vnTankControls.tanksDefeated += 1;
				vnTankControls.tankDefeatsLabel.text = vnTankControls.tanksDefeated.ToString ();
		}
}
