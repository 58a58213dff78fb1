using UnityEngine;

public class EnemyHealthBar : MonoBehaviour
{
		public float repeatDamagePeriod = 0.1f;
		public float damageAmount = 10f;

		private SpriteRenderer healthBar;
		private float lastHitTime;
		private Vector3 healthScale;
		private EnemyTank enemyTank;
		
		// Use this for initialization
		void Start ()
		{
				enemyTank = GetComponent<EnemyTank> ();
				healthBar = transform.FindChild ("HealthBar").GetComponent<SpriteRenderer> ();
				healthScale = healthBar.transform.localScale;
		}

		void OnTriggerEnter2D (Collider2D collider)
		{
				if (collider.gameObject.tag == "player_rocket") {
						float damage = collider.gameObject.GetComponent<Bullet> ().damageAmount;

						// Damage applies only while health is above zero, and health stops at zero.
						// The hit that brings it to zero marks the tank dead.
						if (enemyTank.health > 0) {
								enemyTank.health = Mathf.Max (0, enemyTank.health - damage);
								UpdateHealthBar ();
						}
						if (enemyTank.health <= 0) {
								enemyTank.dead = true;
						}
				}
		}

		/// <summary>
		/// Health runs 0 to 100. At 40 the bar is 0.4 of its full width, sits 60% of the way to
		/// red, and is always 0.3 high.
		/// </summary>
		public void UpdateHealthBar ()
		{
				// Set the health bar's colour to proportion of the way between green and red based on the enemy's health.
				healthBar.material.color = Color.Lerp (Color.green, Color.red, 1 - enemyTank.health * 0.01f);
		
				// Set the scale of the health bar to be proportional to the enemy's health.
				healthBar.transform.localScale = new Vector3 (healthScale.x * enemyTank.health * 0.01f, 0.3f, 1f);
		}
	
		// Update is called once per frame
		void Update ()
		{

		}
}
