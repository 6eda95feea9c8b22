/*
 * Checks the garage in the Setting scene through set commands on Screen3: paging through tanks and
 * saving the choice, buying a locked tank, buying armor levels, and the back button. Garage loads
 * the scene and only then sets GOLD, because Scenes.Load deletes all saved values.
 */
using UnityEngine;
using Xunit;

public class GarageTests
{
	static TKD_SettingCtl Garage(int gold)
	{
		Scenes.Load("Setting");
		PlayerPrefs.SetString("GOLD", gold.ToString());
		return Scenes.Find<TKD_SettingCtl>();
	}

	[Fact]
	public void PagingWrapsBothWaysAndSavesTheTank()
	{
		var garage = Garage(0);
		// Back from the first tank wraps to TANK11 and saves it under myTankID; next wraps from
		// there to TANK0.
		Host.Step("set Screen3 back_Tank true");
		Assert.Equal("TANK11", garage.myTankID);
		Assert.Equal("TANK11", PlayerPrefs.GetString("myTankID"));
		Host.Step("set Screen3 next_Tank true");
		Assert.Equal("TANK0", PlayerPrefs.GetString("myTankID"));
		// The next tank is locked, so after one frame its lock is shown and its upgrades are
		// hidden.
		Host.Step("set Screen3 next_Tank true");
		Host.Run(1);
		Assert.Equal("Scout", garage.nameTank.text);
		Assert.True(garage.locked.activeSelf);
		Assert.False(garage.upgrades.activeSelf);
	}

	[Fact]
	public void LockedTankIsBoughtOnlyWithEnoughGold()
	{
		// 199 gold is one short: the buy leaves LOCK at 1 and hides the buy button. At 200, the
		// purchase spends all the gold.
		var garage = Garage(199);
		Host.Step("set Screen3 next_Tank true");
		Host.Step("set Screen3 buy true");
		Assert.Equal(1, garage.upgradeInfo.GetUpgradeValByKey("LOCK"));
		Assert.False(garage.buy.activeSelf);
		PlayerPrefs.SetString("GOLD", "200");
		Host.Step("set Screen3 buy true");
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("LOCK"));
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("GOLD"));
		Host.Run(1);
		Assert.True(garage.upgrades.activeSelf);
	}

	[Fact]
	public void UpgradeCostsExactlyItsPriceAndStopsAtMax()
	{
		var garage = Garage(99);
		Host.Step("set Screen3 armor_Tank true");
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("ARMOR"));
		PlayerPrefs.SetString("GOLD", "100");
		Host.Step("set Screen3 armor_Tank true");
		Assert.Equal(1, garage.upgradeInfo.GetUpgradeValByKey("ARMOR"));
		Assert.Equal(0, garage.upgradeInfo.GetUpgradeValByKey("GOLD"));
		Assert.Equal("$200", garage.armorCost.text);
		PlayerPrefs.SetString("GOLD", "5000");
		// There are six presses, but only levels 2 to 5 remain, so the extra presses must cost
		// nothing; 1400 is the total the test expects for those four levels, the first priced at
		// the $200 shown.
		for (int i = 0; i < 6; i++)
			Host.Step("set Screen3 armor_Tank true");
		Assert.Equal(5, garage.upgradeInfo.GetUpgradeValByKey("ARMOR"));
		Assert.Equal(5000 - 1400, garage.upgradeInfo.GetUpgradeValByKey("GOLD"));
		Assert.Equal("max", garage.armorCost.text);
	}

	[Fact]
	public void BackReturnsToTheLastUnlockedTankOnce()
	{
		var garage = Garage(0);
		Host.Step("set Screen3 next_Tank true");
		Host.Step("set Screen3 next_Tank true");
		Host.Run(1);
		// From the locked tank, back returns to TANK0 and resets the back flag, so the next press
		// moves on normally.
		Host.Step("set Screen3 back true");
		Assert.Equal("TANK0", garage.myTankID);
		Assert.False(garage.screen3.back);
		Host.Step("set Screen3 next_Tank true");
		Assert.Equal("TANK1", garage.myTankID);
	}
}
