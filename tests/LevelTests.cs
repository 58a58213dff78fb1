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
		Assert.Equal (20, PlayerPrefs.GetInt ("homing_rocket"));
		Assert.Equal ("20", Get<Text> ("txt_bullet_number").text);
	}

	[Fact]
	public void AmmoBoxDropsWhenAmmoIsLowLandsAndRefillsTheWeapon () {
		PlayerPrefs.SetInt ("homing_rocket", 5);
		PlayerPrefs.SetInt ("weapon_09_green_grenade", 1);
		Load ("Level1");
		Run ("frames 400");
		Assert.Single (GameObject.FindGameObjectsWithTag ("AmmoBox"));
		Assert.Equal (1, Get<VNTankControls> ("TankPlayer").totalAmmoBox);
		Animator box = Get<Animator> ("AmmoBox(Clone)");
		Run ("place AmmoBox(Clone) 3 -0.9", "tap 600 300");
		Assert.Equal (2, box.GetInteger ("status"));
		Run ("hit AmmoBox(Clone) homing_rocket(Clone)");
		Assert.Equal (1, box.GetInteger ("status"));
		Run ("event AmmoBox(Clone) DestroyBox", "frames 1");
		int rockets = PlayerPrefs.GetInt ("homing_rocket");
		Assert.InRange (rockets, 4 + 15, 4 + 19);
		Assert.Equal (rockets.ToString (), Get<Text> ("txt_bullet_number").text);
		Assert.Null (GameObject.Find ("AmmoBox(Clone)"));
	}

	[Fact]
	public void DefeatDialogCountsTheEnemiesLeft () {
		Load ("Level1");
		Run ("event enemy1 DestroyTank", "event enemy2 DestroyTank", "frames 1", "place TankPlayer -2 -1 180", "frames 1");
		Assert.True (Get<VNTankControls> ("TankPlayer").dead);
		Assert.Equal ("2", Get<Text> ("dlg_restart_tanks_defeated").text);
		Assert.Equal ("2", Get<Text> ("dlg_restart_tanks_lost").text);
	}
}
