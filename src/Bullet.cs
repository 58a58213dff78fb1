/*
 * Projectile that plays its firing sound on spawn and, on touching anything not tagged as a
 * rocket, stops and switches to its impact animation.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour {
	public Animator anim;
	public AudioClip shotSound;
	public float damageAmount = 10f;
	public float timeAlive;
	public int number;
	public int price = 4;
	public string name;

	void Start () {
		anim = GetComponent<Animator> ();
		AudioSource.PlayClipAtPoint (shotSound, transform.position);
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (!collider.gameObject.CompareTag ("rocket") && !collider.gameObject.CompareTag ("player_rocket")) {
			if (anim != null) {
				rigidbody2D.velocity = new Vector2 (0, 0);
				anim.SetInteger ("status", 1);
			}
		}
	}

	void DestroyBullet ()
	{
		Destroy (this.gameObject);
	}

	IEnumerator DestroyBulletTime ()
	{
		// Run as a coroutine, this ends the bullet after timeAlive seconds by playing the same
		// impact animation.
		yield return new WaitForSeconds (timeAlive);
		anim.SetInteger ("status", 1);
	}

}
