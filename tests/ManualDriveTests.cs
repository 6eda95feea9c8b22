/*
 * Drives the manual-control scene through axis commands and Control set commands, checking
 * joystick motion, firing, gold, repairs and the win and loss flags on Control.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ManualDriveTests
{
	/// <summary>
	/// The enemy controllers are reached through the RandomMove components of the Respawn-tagged
	/// objects.
	/// </summary>
	static TK_TankCtl[] Enemies() =>
		GameObject.FindGameObjectsWithTag("Respawn").Select(p => ((RandomMove)p.GetComponent(typeof(RandomMove))).myTankCtl).ToArray();

	[Fact]
	public void JoystickDrivesFireDestroysAndGoldAndWinFollow()
	{
		Scenes.Load("ManualDDemo");
		var player = Scenes.Find<TKD_ManualDCtl>().myTankCtl;
		// One frame of Vertical 1 moves the player 0.8 along +z; reversing while holding
		// Horizontal 1 turns the heading to 354.
		Host.Step("axis Vertical 1");
		Assert.Equal(0.8f, player.transform.position.z, 3);
		Host.Step("axis Vertical -1");
		Host.Step("axis Horizontal 1");
		Assert.Equal(354, player.transform.eulerAngles.y, 2);
		Host.Step("axis Vertical 0");
		Host.Step("axis Horizontal 0");
		var enemies = Enemies();
		Assert.Equal(3, enemies.Length);
		// Placed 25 units ahead with 10 armor, the enemy is gone right after the fire step, and 20
		// frames later 50 gold has been saved.
		enemies[0].transform.position = player.transform.position + new Vector3(0, 0, 25);
		enemies[0].currentArmor = 10;
		Host.Step("set Control fire_Tank true");
		Assert.False(enemies[0]);
		Host.Run(20);
		Assert.Equal("50", PlayerPrefs.GetString("GOLD"));
		Assert.False(Control.quitW);
		// Destroying the other two enemies sets quitW after one frame, and quitL stays false.
		enemies[1].Hit(enemies[1].currentArmor, player);
		enemies[2].Hit(enemies[2].currentArmor, player);
		Host.Run(1);
		Assert.True(Control.quitW);
		Assert.False(Control.quitL);
	}

	[Fact]
	public void RepairCostsTenGoldUpToMaxArmorAndLossAtZero()
	{
		Scenes.Load("ManualDDemo");
		var player = Scenes.Find<TKD_ManualDCtl>().myTankCtl;
		var control = Scenes.Find<Control>();
		PlayerPrefs.SetString("GOLD", "30");
		player.currentArmor = 85;
		// From 85 armor, two repairs stop at the max of 100 but still cost 10 gold each, leaving
		// 10 of the 30.
		Host.Step("set Control healing_Tank true");
		Host.Step("set Control healing_Tank true");
		Assert.Equal(100, player.currentArmor);
		Assert.Equal("10", PlayerPrefs.GetString("GOLD"));
		player.currentArmor = 50;
		Host.Step("set Control healing_Tank true");
		Assert.Equal(60, player.currentArmor);
		// With 9 gold, a repair does nothing and the repair button is hidden; a hit of 60 then
		// drops the armor to zero and sets quitL.
		PlayerPrefs.SetString("GOLD", "9");
		Host.Step("set Control healing_Tank true");
		Assert.Equal(60, player.currentArmor);
		Assert.False(control.healingButt.activeSelf);
		player.Hit(60, Enemies()[0]);
		Host.Run(1);
		Assert.True(Control.quitL);
	}
}
