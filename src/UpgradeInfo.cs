using System;

/// <summary>
/// One upgrade as read from Resources/upgrades.txt: levels run 0..max and cost[val] is the price of
/// level val+1.
/// </summary>
[Serializable]
public class UpgradeInfo
{
	public int max;
	public int[] cost;
}
