using System;

/// <summary>
/// One tank model as read from Resources/tanks.txt; name is the key of its name in the strings file
/// and gold is its price in the garage.
/// </summary>
[Serializable]
public class TankInfo
{
	public string name;
	public int maxArmor;
	public float maxSpeed;
	public float reloadTime;
	public int shellType;
	public int shellCapacity;
	public float resupplyTime;
	public float maxFuel;
	public int gold;
}
