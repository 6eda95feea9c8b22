/*
 * Drives the demo scenes through Host.Step commands (keys, click, axis, set, load) and checks what
 * each step does to tank motion, aiming, targeting, damage, gold pickup, reload and detection.
 * Each test starts with Scenes.Load, which deletes saved values and held input and runs one frame.
 * Enemy adds a second tank through the scene's TK_Manager.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DemoTests
{
	/// <summary>
	/// Spawns the enemy through the first TK_Manager found, at ground level and with no rotation,
	/// and returns its controller so a test can read or set its armor.
	/// </summary>
	static TK_TankCtl Enemy(string model, float x, float z) =>
		Scenes.Find<TK_Manager>().SpawnTank("EnemyTank", "Enemy", model, new Vector3(x, 0, z), Quaternion.identity);

	[Theory]
	[InlineData("SimpleDemo")]
	[InlineData("Tutorial_1")]
	public void KeysDriveTurnAimAndFire(string scene)
	{
		Scenes.Load(scene);
		var tank = Scenes.Find<TK_TankCtl>();
		var enemy = Enemy("TANK1", 0, -20);
		// Space fires, but the shell needs more than one frame, so the enemy 20 units away still
		// has full armor after this step.
		Host.Step("keys Space");
		Assert.Equal(100, enemy.currentArmor);
		// One frame of W moves z by -0.8, so forward here points toward negative z; two frames of
		// S then end at +0.8.
		Host.Step("keys W");
		Assert.Equal(-0.8f, tank.transform.position.z, 3);
		Host.Step("keys S");
		Host.Step("keys S");
		Assert.Equal(0.8f, tank.transform.position.z, 3);
		// With no key held, the velocity drops to zero at once and the position holds.
		Host.Step("keys");
		Assert.Equal(0, tank.currentVelocity);
		Assert.Equal(0.8f, tank.transform.position.z, 3);
		// The heading starts at 180: one frame of A takes 6 degrees off, and two frames of D from
		// there add 12.
		Host.Step("keys A");
		Assert.Equal(174, tank.transform.eulerAngles.y, 2);
		Host.Step("keys D");
		Host.Step("keys D");
		Assert.Equal(186, tank.transform.eulerAngles.y, 2);
		// In one frame, Left turns the turret by -9 and Up moves the gun by -2; the opposite keys
		// bring both back to zero.
		Host.Step("keys LeftArrow UpArrow");
		Assert.Equal(-9, tank.turretAngle, 3);
		Assert.Equal(-2, tank.gunAngle, 3);
		Host.Step("keys RightArrow DownArrow");
		Assert.Equal(0, tank.turretAngle, 3);
		Assert.Equal(0, tank.gunAngle, 3);
	}

	/// <summary>A click on the ground seen by the top-down camera, x and z from the camera.</summary>
	static void Click(float x, float z, string button = "") =>
		Host.Step($"click {512 + x / 0.14587f} {384 + z / 0.14587f} {button}");

	[Fact]
	public void NavMeshDrivesToClicksSpawnsSafelyAndZooms()
	{
		Scenes.Load("Setting");
		// GOLD must be set after Scenes.Load, because Load deletes all saved values; the 100 gold
		// buys one armor level, which the next scene reads as 110 max armor.
		PlayerPrefs.SetString("GOLD", "100");
		Host.Step("set Screen3 armor_Tank true");
		// The scene is changed with a load command rather than Scenes.Load, so the saved upgrade
		// is not deleted.
		Host.Step("load NavMeshDemo");
		var demo = Scenes.Find<TKD_NavMeshDemo>();
		var tank = demo.myTankCtl;
		Assert.Equal(110, tank.maxArmor);
		// A ground click moves the Cube marker to the clicked point at height 3, and 30 frames
		// bring the tank there.
		Click(0, 20);
		Assert.Equal(new Vector3(0, 3, 20).ToString(), GameObject.Find("Cube").transform.position.ToString());
		Host.Run(30);
		Assert.Equal(new Vector3(0, 0, 20).ToString(), tank.transform.position.ToString());
		Assert.Contains("OnMoveDone", demo.displayBuffer);
		// A right-click on the tank at 35,0 makes it the aim target; a second right-click on the
		// same spot still leaves two Tank-tagged objects.
		Click(35, 0, "right");
		var enemy = (TK_TankCtl)tank.aimTarget.GetComponent(typeof(TK_TankCtl));
		Assert.Equal("TANK4", enemy.gameObject.name);
		Click(35, 0, "right");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Tank").Length);
		// The aim is cleared first so the left click's effect can be seen: it sets the target to
		// the same enemy.
		tank.aimTarget = null;
		Click(35, 0);
		Assert.Equal(enemy.transform, tank.aimTarget);
		// Scrolling down raises the camera one unit from 80, and scrolling up brings it back.
		Host.Step("axis Mouse ScrollWheel -1");
		Assert.Equal(81, Camera.main.transform.position.y);
		Host.Step("axis Mouse ScrollWheel 1");
		Assert.Equal(80, Camera.main.transform.position.y);
		Assert.Contains("Cadet", GUI.drawn);
		Assert.Contains("Armor 100 (+1)  Speed 8 (+0)  Reload 2s (+0)  Shell +0  Shells 10  Resupply 10s  Fuel 100 (+0)  Price $0", GUI.drawn);
	}

	[Fact]
	public void DestroyedEnemyDropsGoldThatReachesThePlayer()
	{
		Scenes.Load("NavMeshDemo");
		var tank = Scenes.Find<TKD_NavMeshDemo>().myTankCtl;
		Click(10, 0, "right");
		var enemy = (TK_TankCtl)tank.aimTarget.GetComponent(typeof(TK_TankCtl));
		// At 15 armor, one hit takes it to 5 and the next ends it; Assert.False uses Object's bool
		// operator, which is false once the object is destroyed.
		enemy.currentArmor = 15;
		Host.Run(25);
		Assert.Equal(5, enemy.currentArmor);
		Host.Run(20);
		Assert.Equal(0, enemy.currentArmor);
		Assert.False(enemy);
		Assert.Contains("OnBye from EnemyTank", Scenes.Find<TKD_NavMeshDemo>().displayBuffer);
		// Within 10 frames the dropped item is collected: GOLD reaches 800 and no Item-tagged
		// object is left.
		Host.Run(10);
		Assert.Equal(800, Scenes.Find<TKD_NavMeshDemo>().upgradeInfo.GetUpgradeValByKey("GOLD"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
	}

	[Fact]
	public void ReloadOutOfAmmoAndResupply()
	{
		Scenes.Load("SimpleDemo");
		var tank = Scenes.Find<TK_TankCtl>();
		Host.Run(1);
		var events = new List<TK_EVENT>();
		tank.CallBackFunction = (e, t, o, p) => events.Add(e);
		// A second Fire during the 2 second reload spends nothing. The 20 frames of 0.1 seconds
		// each then cover the reload, and OnReadyToFire is the only event raised.
		tank.Fire();
		Assert.Equal(2, tank.GetReloadTime());
		tank.Fire();
		Assert.Equal(9, tank.currentShells);
		Host.Run(20);
		Assert.Equal(new[] { TK_EVENT.OnReadyToFire }, events);
		// Nine more shots use up the ten shells, and the empty case raises OnOutOfAmmo just before
		// the last event.
		for (int shot = 0; shot < 9; shot++)
		{
			tank.Fire();
			Host.Run(20);
		}
		Assert.Equal(TK_EVENT.OnOutOfAmmo, events[^2]);
		// After the last shot, 20 + 79 frames have passed, so Fire still finds zero shells. One
		// more frame makes 100 frames, 10 seconds at the default 0.1, and the shells refill to 10.
		Host.Run(79);
		tank.Fire();
		Assert.Equal(0, tank.currentShells);
		Host.Run(1);
		Assert.Equal(10, tank.currentShells);
	}

	[Fact]
	public void TankIsDetectedOncePerEntry()
	{
		Scenes.Load("SimpleDemo");
		var tank = Scenes.Find<TK_TankCtl>();
		var detected = new List<GameObject>();
		tank.CallBackFunction = (e, t, o, p) => { if (e == TK_EVENT.OnDetectTank) detected.Add(o); };
		// At 50 units the enemy goes undetected; at 20 it is reported once over 3 frames, and
		// leaving and coming back reports it again.
		var enemy = Enemy("TANK1", 0, 50);
		Host.Run(2);
		Assert.Empty(detected);
		enemy.transform.position = new Vector3(0, 0, 20);
		Host.Run(3);
		Assert.Equal(new[] { enemy.gameObject }, detected);
		enemy.transform.position = new Vector3(0, 0, 50);
		Host.Run(1);
		enemy.transform.position = new Vector3(0, 0, 20);
		Host.Run(1);
		Assert.Equal(2, detected.Count);
	}
}
