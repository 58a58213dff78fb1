/*
 * Plays Level1 through text commands and checks the enemy side: aiming and firing, a driving enemy
 * tank, enemy health and death with its reward, shells that stop or time out, and a bomb and a
 * cloud that drift and turn back. Each test reads positions, angles, animator statuses or texts,
 * then runs frames, hits or animation events and compares, so most expected values are frame
 * counts times per-frame speeds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Game {
	[Fact]
	public void EnemiesInRangeAimAndFireAndTheMoverDrives () {
		Load ("Level1");
		// Read after Load has already run its one frame, so the 210 frames below plus the frame
		// after the place command make 211 frames of driving.
		float mover = At ("enemy4").position.x;
		Run ("frames 210");
		// 210 frames are enough for three shots tagged rocket to be alive at once, and a shell
		// flying left, toward lower x.
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("rocket").Length);
		Assert.True (GameObject.Find ("shell(Clone)").rigidbody2D.velocity.x < 0);
		Transform barrel = At ("enemy1").FindChild ("barrel");
		// With the player at its start the barrel sits near 4 degrees; moving the player to (-2,
		// 1) and running a frame turns it to about -33 degrees, which eulerAngles reports wrapped
		// as 326.5 to 328.
		Assert.InRange (barrel.eulerAngles.z, 3.5f, 4.5f);
		Run ("place TankPlayer -2 1", "frames 1");
		Assert.InRange (barrel.eulerAngles.z, 326.5f, 328);
		// The mover drives left 0.03 units a frame: 211 frames give 6.33 units, checked to 3
		// decimals.
		Assert.Equal (mover - 211 * 0.03f, At ("enemy4").position.x, 3);
		Assert.Equal (2, Get<Animator> ("enemy4").GetInteger ("status"));
		Vector3 gun = At ("enemy2").position, tank = At ("enemy1").position;
		// A homing rocket hit pushes the tank 0.1 units along x but leaves the gun where it was.
		Run ("tap 600 300", "hit enemy1 homing_rocket(Clone)", "hit enemy2 homing_rocket(Clone)");
		Assert.Equal (tank.x + 0.1f, At ("enemy1").position.x, 3);
		Assert.Equal (gun, At ("enemy2").position);
	}

	[Fact]
	public void EnemyDiesOnTheHitThatEmptiesItsHealthAndPaysWhenDestroyed () {
		Load ("Level1");
		EnemyTank enemy = Get<EnemyTank> ("enemy1");
		SpriteRenderer bar = At ("enemy1").FindChild ("HealthBar").GetComponent<SpriteRenderer> ();
		Run ("tap 600 300", "hit enemy1 homing_rocket(Clone)");
		// One rocket hit takes 10 health off 100, and the bar follows the health fraction in both
		// its x scale and its green component: 90 gives 0.9 for each.
		Assert.Equal (90, enemy.health);
		Assert.Equal (0.9f, bar.transform.localScale.x, 3);
		Assert.Equal (0.9f, bar.material.color.g, 3);
		// Set just below one hit's damage, so the next hit must leave health at 0, not at -5, and
		// scale the bar to 0.
		enemy.health = 5;
		Run ("hit enemy1 homing_rocket(Clone)", "frames 1");
		Assert.Equal (0, enemy.health);
		Assert.Equal (0, bar.transform.localScale.x);
		Assert.True (enemy.dead);
		Assert.Equal (1, enemy.animator.GetInteger ("status"));
		Assert.Null (At ("enemy1").FindChild ("barrel"));
		// Points and the defeated count change only when the DestroyTank animation event fires,
		// not at death, and the tank is removed then.
		Run ("event enemy1 DestroyTank", "frames 1");
		Assert.Equal ("10", Get<Text> ("txt_points").text);
		Assert.Equal ("1", Get<Text> ("txt_tanks_defeateds").text);
		Assert.Null (GameObject.Find ("enemy1"));
	}

	[Fact]
	public void ShellsStopOnContactExceptWithShotsAndExplodeInTime () {
		Load ("Level1");
		// Hitting the player's rocket does not stop the shell: both keep their x velocity and the
		// shell's status stays 0.
		Run ("frames 200", "tap 600 300", "frames 1", "hit shell(Clone) homing_rocket(Clone)");
		GameObject shell = GameObject.Find ("shell(Clone)");
		Animator anim = shell.GetComponent<Animator> ();
		Assert.NotEqual (0, shell.rigidbody2D.velocity.x);
		Assert.NotEqual (0, GameObject.Find ("homing_rocket(Clone)").rigidbody2D.velocity.x);
		Assert.Equal (0, anim.GetInteger ("status"));
		// After DestroyBulletTime the shell waits 100 frames: status is still 0 after 99 and turns
		// 1 on the 100th.
		Run ("event shell(Clone) DestroyBulletTime", "frames 99");
		Assert.Equal (0, anim.GetInteger ("status"));
		Run ("frames 1");
		Assert.Equal (1, anim.GetInteger ("status"));
		Run ("hit shell(Clone) Ground");
		Assert.Equal (0, shell.rigidbody2D.velocity.x);
		Run ("event shell(Clone) DestroyBullet", "frames 1");
		// Assert.False uses the engine object's bool conversion, which is false once the shell is
		// destroyed.
		Assert.False (shell);
	}

	[Fact]
	public void BombDriftsTurnsBackAndExplodesOnce () {
		Load ("Level1");
		Transform bomb = At ("bomb");
		float x = bomb.position.x, z = bomb.eulerAngles.z;
		Run ("frames 50");
		// The bomb drifts 0.03 units left and spins 5 degrees a frame: 50 frames give -1.5 units
		// and -250 degrees, wrapped into 0 to 360 by adding 360 and taking the remainder.
		Assert.Equal (x - 1.5f, bomb.position.x, 3);
		Assert.Equal ((z - 250 + 360) % 360, bomb.eulerAngles.z, 2);
		Run ("hit bomb Ground", "frames 10");
		// The ground hit turns it back: 10 frames at 0.03 to the right bring it from x - 1.5 to x
		// - 1.2.
		Assert.Equal (x - 1.2f, bomb.position.x, 3);
		// The bomb is hit twice here, by the rocket and by touching the player, yet the trace
		// shows the explosion sound once and the player keeps all 100 health.
		string screen = Watch ("tap 600 300", "hit bomb homing_rocket(Clone)", "hit TankPlayer bomb");
		Assert.Single (System.Text.RegularExpressions.Regex.Matches (screen, "sound bomb_explosion"));
		Assert.Equal (1, Get<Animator> ("bomb").GetInteger ("status"));
		Assert.Equal (100, Get<VNTankControls> ("TankPlayer").health);
		Run ("event bomb DisableCollider");
		Assert.False (Get<Collider2D> ("bomb").enabled);
		Run ("event bomb DestroyBomb", "frames 1");
		Assert.Null (GameObject.Find ("bomb"));
	}

	[Fact]
	public void CloudDriftsAndTurnsBackAtABorder () {
		Load ("Level1");
		Transform cloud = At ("cloud");
		float x = cloud.position.x;
		Run ("frames 50");
		Assert.Equal (x - 1.5f, cloud.position.x, 3);
		// After border_left the cloud drifts right at the speed it came, so 50 more frames return
		// it to its start.
		Run ("hit cloud border_left", "frames 50");
		Assert.Equal (x, cloud.position.x, 3);
	}
}
