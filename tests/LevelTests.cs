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
}
