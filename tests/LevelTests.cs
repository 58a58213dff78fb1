/*
 * Plays Level1 through text commands and checks the player side: the starting state, driving and
 * the following camera, aiming and firing the selected weapon, weapon choice, being hit, defeat
 * and victory with their dialogs and banked coins, pause, the store and the ammo box. Ammo counts
 * live in PlayerPrefs under each weapon's name, and total_coins and level_unlock carry coins and
 * unlocked levels between loads, so several tests seed PlayerPrefs before Load and read it back
 * afterwards.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game {
	[Fact]
	public void LevelStartHidesDialogsAndGrantsStarterRockets () {
		Load ("Level1");
		VNTankControls tank = Get<VNTankControls> ("TankPlayer");
		Assert.False (tank.defeatDialog.activeSelf);
		Assert.False (tank.victoryDialog.activeSelf);
		Assert.Equal ("homing_rocket", tank.selectedWeapon);
		// With no ammo stored at all the player starts with 20 homing rockets, saved in
		// PlayerPrefs and shown on the counter.
		Assert.Equal (20, PlayerPrefs.GetInt ("homing_rocket"));
		Assert.Equal ("20", Get<Text> ("txt_bullet_number").text);
	}

	[Fact]
	public void TankMovesWhileHeldAndTheCameraFollows () {
		Load ("Level1");
		Transform tank = At ("TankPlayer");
		// Holding guiLeft for 10 frames leaves the tank at x -3.1 with the camera 2 units to its
		// right; once released it stays put.
		Run ("hold guiLeft 10");
		float x = tank.position.x;
		Assert.Equal (-3.1f, x, 3);
		Assert.Equal (x + 2, At ("Main Camera").position.x, 3);
		Run ("frames 5");
		Assert.Equal (x, tank.position.x);
		// Ten frames on guiRight move it 1.1 units, 0.11 a frame, and it again stops when the
		// touch ends.
		Run ("touch guiRight 10");
		Assert.Equal (x + 1.1f, tank.position.x, 3);
		Run ("frames 5");
		Assert.Equal (x + 1.1f, tank.position.x, 3);
	}

	[Fact]
	public void TapAimsAndFiresTheSelectedWeaponUntilItRunsOut () {
		Load ("Level1");
		Run ("tap 600 300");
		// Tapping at (600, 300) turns the barrel to 20 to 20.5 degrees and launches the shot up
		// and to the right.
		Assert.InRange (At ("barrel").eulerAngles.z, 20, 20.5f);
		GameObject shot = GameObject.Find ("homing_rocket(Clone)");
		Assert.Equal ("player_rocket", shot.tag);
		Assert.True (shot.rigidbody2D.velocity.x > 0 && shot.rigidbody2D.velocity.y > 0);
		Assert.Equal ("19", Get<Text> ("txt_bullet_number").text);
		Assert.Equal (19, PlayerPrefs.GetInt ("homing_rocket"));
		// The shot outlives 47 frames and is gone on the 48th.
		Run ("frames 47");
		Assert.True (shot);
		Run ("frames 1");
		Assert.False (shot);

		// weapon2 has no stock here, so the counter's animator shows the warning, the tap plays
		// the empty sound, no stone is spawned and the stored count stays 0 instead of going
		// negative.
		Run ("click weapon2");
		Assert.Equal (1, Get<Animator> ("txt_bullet_number").GetInteger ("status"));
		Assert.Contains ("sound empty_bullet", Watch ("tap 600 300"));
		Assert.Null (GameObject.Find ("weapon_16_surprise_stones(Clone)"));
		Assert.Equal (0, PlayerPrefs.GetInt ("weapon_16_surprise_stones"));
	}

	[Fact]
	public void ShootButtonFiresOncePerPressWhileBulletsLast () {
		Load ("Level1");
		VNTankControls tank = Get<VNTankControls> ("TankPlayer");
		Run ("click guiShoot");
		Assert.Equal (19, tank.selectedWeaponNumber);
		// Three frames of touching fire only once, as a single click does, so the count drops from
		// 19 to 18, not to 15.
		Run ("touch guiShoot 3");
		Assert.Equal (18, tank.selectedWeaponNumber);
		// bullets is a separate limit from the weapon's stock: with it at 0 a click fires nothing
		// and the stock stays 18.
		Assert.Equal (5, tank.bullets);
		tank.bullets = 0;
		Run ("click guiShoot");
		Assert.Equal (18, tank.selectedWeaponNumber);
	}

	[Fact]
	public void ChoosingAWeaponShowsItsIconAndCountWithoutAStarterGrant () {
		// A stocked weapon means no starter grant, so homing_rocket stays 0 and the warning shows
		// for the selected weapon.
		PlayerPrefs.SetInt ("weapon_09_green_grenade", 3);
		Load ("Level1");
		Animator warning = Get<Animator> ("txt_bullet_number");
		Assert.Equal (0, PlayerPrefs.GetInt ("homing_rocket"));
		Assert.Equal (1, warning.GetInteger ("status"));
		Run ("click weapon3");
		Assert.Equal ("weapon_09_green_grenade", Get<VNTankControls> ("TankPlayer").selectedWeapon);
		Assert.Equal ("3", Get<Text> ("txt_bullet_number").text);
		Assert.Equal ("weapon3", Get<Image> ("img_bullet_number").sprite.name);
		Assert.Equal (0, warning.GetInteger ("status"));
		// Choosing weapon4, which has no stock, shows 0 and brings the warning back.
		Run ("click weapon4");
		Assert.Equal ("0", Get<Text> ("txt_bullet_number").text);
		Assert.Equal (1, warning.GetInteger ("status"));
	}

	[Fact]
	public void HitsKnockTheTankBackAndDefeatBanksTheCoinsOnce () {
		Load ("Level1");
		VNTankControls tank = Get<VNTankControls> ("TankPlayer");
		SpriteRenderer bar = At ("TankPlayer").FindChild ("HealthBar").GetComponent<SpriteRenderer> ();
		// A bomb hit takes 30 health, knocks the tank back to x -1.8 and scales the bar to 0.7;
		// the bar's red is 1 minus the health fraction, 1 - 0.7 = 0.3.
		Run ("hit TankPlayer bomb");
		Assert.Equal (70, tank.health);
		Assert.Equal (-1.8f, tank.transform.position.x, 3);
		Assert.Equal (0.7f, bar.transform.localScale.x, 3);
		Assert.Equal (0.3f, bar.material.color.r, 3);
		// Destroying enemy1 pays 10 coins; the 200 frames let a shell appear for the finishing
		// hit.
		Run ("event enemy1 DestroyTank", "frames 200");
		tank.health = 5;
		Run ("hit TankPlayer shell(Clone)");
		Assert.True (tank.dead);
		Assert.Equal (100, tank.transform.eulerAngles.z, 3);
		Assert.True (GameObject.Find ("dlg_restart"));
		// tanks_lost counts the enemies still standing: four minus the one destroyed gives 3.
		Assert.Equal ("10", Get<Text> ("dlg_restart_coins").text);
		Assert.Equal ("3", Get<Text> ("dlg_restart_tanks_lost").text);
		Assert.Equal (10, PlayerPrefs.GetInt ("total_coins"));
		Assert.True (Get<Advertising> ("AdvertisingObject").bannerView.shown);
		// Resetting the shell's status lets it hit again, and the second defeat must not bank the
		// 10 coins a second time.
		Get<Animator> ("shell(Clone)").SetInteger ("status", 0);
		Run ("hit TankPlayer shell(Clone)");
		Assert.Equal (10, PlayerPrefs.GetInt ("total_coins"));
	}

	[Fact]
	public void DefeatRestartsByTapOrDialog () {
		// Each restart path is tried on a fresh load; placing the tank upside down at 180 degrees
		// is how defeat is reached.
		foreach (string restart in new[] { "tap 400 240", "click restart_restart" }) {
			Load ("Level1");
			Run ("place TankPlayer -2 -1 180", "frames 1", restart);
			Assert.Equal ("Level1", Application.loadedLevelName);
			Assert.False (Get<VNTankControls> ("TankPlayer").dead);
		}
		Run ("place TankPlayer -2 -1 180", "frames 1", "click restart_menu");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void DestroyingEveryEnemyWinsForGoodAndNextLoadsTheNextLevel () {
		PlayerPrefs.SetString ("level_unlock", "Level1");
		Load ("Level1");
		// Two frames after the fourth DestroyTank event the victory shows: Level2 becomes
		// next_level and is appended to level_unlock after a comma.
		Run ("event enemy1 DestroyTank", "event enemy2 DestroyTank", "event enemy3 DestroyTank", "event enemy4 DestroyTank", "frames 2");
		Assert.True (Get<VNTankControls> ("TankPlayer").win);
		Assert.Equal (1, Get<Animator> ("dlg_victory").GetInteger ("status"));
		Assert.Equal ("4", Get<Text> ("dlg_victory_tanks_defeated").text);
		Assert.Equal ("80", Get<Text> ("dlg_victory_coins").text);
		Assert.Equal ("Level2", PlayerPrefs.GetString ("next_level"));
		Assert.Equal ("Level1,Level2", PlayerPrefs.GetString ("level_unlock"));
		Assert.Equal (80, PlayerPrefs.GetInt ("total_coins"));
		// After winning, a fatal hit and overturning must open no restart dialog and bank no more
		// coins.
		Get<VNTankControls> ("TankPlayer").health = 5;
		Run ("hit TankPlayer bomb", "place TankPlayer -2 -1 180", "frames 1");
		Assert.False (GameObject.Find ("dlg_restart"));
		Assert.Equal (80, PlayerPrefs.GetInt ("total_coins"));
		Run ("click victory_next");
		Assert.Equal ("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void PauseDoesNotAimAndStopsEverythingUntilContinue () {
		Load ("Level1");
		float aim = At ("barrel").eulerAngles.z;
		// The click on the pause button must not count as an aiming tap, so the barrel angle is
		// unchanged.
		Run ("click btnPause");
		Assert.Equal (aim, At ("barrel").eulerAngles.z);
		VNTankControls tank = Get<VNTankControls> ("TankPlayer");
		Assert.True (tank.paused);
		Assert.Equal (1, Get<Animator> ("dlg_paused").GetInteger ("status"));
		Assert.True (Get<Advertising> ("AdvertisingObject").bannerView.shown);
		string[] names = { "TankPlayer", "enemy4", "bomb", "cloud" };
		Vector3[] before = names.Select (n => At (n).position).ToArray ();
		float spin = At ("bomb").eulerAngles.z;
		// While paused, 300 frames and a held button move nothing, spin nothing and fire no
		// rocket.
		Run ("hold guiLeft 10", "frames 300");
		Assert.Equal (before, names.Select (n => At (n).position));
		Assert.Equal (spin, At ("bomb").eulerAngles.z);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("rocket"));
		Run ("click paused_continue");
		Assert.False (tank.paused);
		Assert.Equal (0, Get<Animator> ("dlg_paused").GetInteger ("status"));
		Assert.False (Get<Advertising> ("AdvertisingObject").bannerView.shown);
		Run ("frames 5");
		// The bomb moves again after continue, ending left of its paused position.
		Assert.True (At ("bomb").position.x < before [2].x);
	}

	[Fact]
	public void StoreSellsWithEnoughCoinsAndRefusesWithout () {
		// With 3 coins a homing rocket costs 2, leaving 1, which is too little for a green
		// grenade, so the refusal text is enabled and nothing is spent.
		PlayerPrefs.SetInt ("total_coins", 3);
		Load ("Level1");
		Run ("click btnStore");
		Assert.True (Get<VNTankControls> ("TankPlayer").paused);
		Assert.Equal ("3", Get<Text> ("dlg_store_total_coins").text);
		Assert.Equal ("20", Get<Text> ("homing_rocket_number").text);
		Text refusal = Get<Text> ("dlg_store_validate_text");
		Assert.False (refusal.enabled);
		Run ("click buy_homing_rocket");
		Assert.Equal (21, PlayerPrefs.GetInt ("homing_rocket"));
		Assert.Equal ("1", Get<Text> ("dlg_store_total_coins").text);
		Run ("click buy_weapon_09_green_grenade");
		Assert.True (refusal.enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("total_coins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("weapon_09_green_grenade"));
		// Closing the store unpauses and refreshes the counter with the rocket just bought.
		Run ("click store_close");
		Assert.False (Get<VNTankControls> ("TankPlayer").paused);
		Assert.Equal ("21", Get<Text> ("txt_bullet_number").text);
	}

	[Fact]
	public void AmmoBoxDropsWhenAmmoIsLowLandsAndRefillsTheWeapon () {
		// Low stocks make an ammo box drop within 400 frames; exactly one exists and totalAmmoBox
		// counts it.
		PlayerPrefs.SetInt ("homing_rocket", 5);
		PlayerPrefs.SetInt ("weapon_09_green_grenade", 1);
		Load ("Level1");
		Run ("frames 400");
		Assert.Single (GameObject.FindGameObjectsWithTag ("AmmoBox"));
		Assert.Equal (1, Get<VNTankControls> ("TankPlayer").totalAmmoBox);
		Animator box = Get<Animator> ("AmmoBox(Clone)");
		// Placed at (3, -0.9) the box lands, status 2; the tap fires a rocket, leaving 4, and its
		// hit sets status 1.
		Run ("place AmmoBox(Clone) 3 -0.9", "tap 600 300");
		Assert.Equal (2, box.GetInteger ("status"));
		Run ("hit AmmoBox(Clone) homing_rocket(Clone)");
		Assert.Equal (1, box.GetInteger ("status"));
		Run ("event AmmoBox(Clone) DestroyBox", "frames 1");
		int rockets = PlayerPrefs.GetInt ("homing_rocket");
		// The DestroyBox event adds 15 to 19 rockets to the 4 left, and the counter shows the new
		// stock.
		Assert.InRange (rockets, 4 + 15, 4 + 19);
		Assert.Equal (rockets.ToString (), Get<Text> ("txt_bullet_number").text);
		Assert.Null (GameObject.Find ("AmmoBox(Clone)"));
	}

	[Fact]
	public void OverturnedTankIsDefeatedOnceBanksTheCoinsAndCountsTheEnemiesLeft () {
		Load ("Level1");
		// Two kills then overturning: the dialog shows 2 defeated and 2 of the four enemies left.
		Run ("event enemy1 DestroyTank", "event enemy2 DestroyTank", "frames 1", "place TankPlayer -2 -1 180", "frames 1");
		Assert.True (Get<VNTankControls> ("TankPlayer").dead);
		Assert.Equal ("2", Get<Text> ("dlg_restart_tanks_defeated").text);
		Assert.Equal ("2", Get<Text> ("dlg_restart_tanks_lost").text);
		// The coins from the two kills, 20, are banked once, and five more frames overturned add
		// nothing.
		Run ("frames 5");
		Assert.Equal (20, PlayerPrefs.GetInt ("total_coins"));
	}
}
