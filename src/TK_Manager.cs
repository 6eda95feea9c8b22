using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The component of "TankKitManager": reads the tank, upgrade and string data in Awake and spawns
/// tanks.
/// </summary>
[Serializable]
public class TK_Manager : MonoBehaviour
{
	/// <summary>
	/// Shared turn counter; the battle scenes reset it when they start.
	/// </summary>
	public static int turn;
	public Dictionary<string, TankInfo> tankInfoTable = new Dictionary<string, TankInfo>();
	public Dictionary<string, UpgradeInfo> upgradeInfoTable = new Dictionary<string, UpgradeInfo>();
	public ip_I18N ip_I18NObj = new ip_I18N();

	public virtual void Awake()
	{
		foreach (string[] fields in ReadRecords("tanks", 10))
		{
			TankInfo info = new TankInfo();
			info.name = fields[1];
			info.maxArmor = int.Parse(fields[2]);
			info.maxSpeed = float.Parse(fields[3], CultureInfo.InvariantCulture);
			info.reloadTime = float.Parse(fields[4], CultureInfo.InvariantCulture);
			info.shellType = int.Parse(fields[5]);
			info.shellCapacity = int.Parse(fields[6]);
			info.resupplyTime = float.Parse(fields[7], CultureInfo.InvariantCulture);
			info.maxFuel = float.Parse(fields[8], CultureInfo.InvariantCulture);
			info.gold = int.Parse(fields[9]);
			tankInfoTable[fields[0]] = info;
		}
		foreach (string[] fields in ReadRecords("upgrades", 3))
		{
			UpgradeInfo info = new UpgradeInfo();
			info.max = int.Parse(fields[1]);
			info.cost = Array.ConvertAll(fields[2].Split(' '), int.Parse);
			upgradeInfoTable[fields[0]] = info;
		}
		foreach (string[] fields in ReadRecords("strings", 2))
		{
			ip_I18NObj.strings[fields[0]] = fields[1];
		}
	}

	/// <summary>
	/// The lines of a text resource split at commas into at most count fields, leaving out empty
	/// lines and comments (#).
	/// </summary>
	public virtual List<string[]> ReadRecords(string resourceName, int count)
	{
		List<string[]> records = new List<string[]>();
		foreach (string line in ((TextAsset)Resources.Load(resourceName)).text.Split('\n'))
		{
			if (line.Trim() != string.Empty && !line.StartsWith("#"))
			{
				records.Add(line.Trim().Split(',', count));
			}
		}
		return records;
	}

	public virtual TankInfo GetTankInfoByID(string tankInfoID)
	{
		return tankInfoTable[tankInfoID];
	}

	public virtual UpgradeInfo GetUpgradeInfoByID(string upgradeID)
	{
		return upgradeInfoTable[upgradeID];
	}

	/// <summary>
	/// Puts a tank of the model tankInfoID into the scene, tagged "Tank", with a box to be hit, a
	/// text mesh for its flow text and a TK_TankCtl filled from its TankInfo.
	/// </summary>
	public virtual TK_TankCtl SpawnTank(string tankID, string teamID, string tankInfoID, Vector3 pos, Quaternion rot)
	{
		TankInfo info = GetTankInfoByID(tankInfoID);
		GameObject tankObj = new GameObject(tankInfoID);
		tankObj.tag = "Tank";
		tankObj.transform.position = pos;
		tankObj.transform.rotation = rot;
		((BoxCollider)tankObj.AddComponent(typeof(BoxCollider))).size = new Vector3(5, 6, 5);
		tankObj.AddComponent(typeof(TextMesh));
		TK_TankCtl tankCtl = (TK_TankCtl)tankObj.AddComponent(typeof(TK_TankCtl));
		tankCtl.tankID = tankID;
		tankCtl.teamID = teamID;
		tankCtl.maxArmor = info.maxArmor;
		tankCtl.currentArmor = info.maxArmor;
		tankCtl.maxSpeed = info.maxSpeed;
		tankCtl.reloadTime = info.reloadTime;
		tankCtl.shellType = info.shellType;
		tankCtl.shellPower = (info.shellType + 1) * 10;
		tankCtl.shellCapacity = info.shellCapacity;
		tankCtl.currentShells = info.shellCapacity;
		tankCtl.resupplyTime = info.resupplyTime;
		tankCtl.maxFuel = info.maxFuel;
		tankCtl.currentFuel = info.maxFuel;
		tankCtl.gold = info.gold;
		return tankCtl;
	}

	/// <summary>
	/// Spawns nothing itself: calls back with (safe, tankID, teamID, tankInfoID, pos, rot), safe when
	/// no live tank stands within a tank's length of pos.
	/// </summary>
	public virtual void SpawnTankSafe(string tankID, string teamID, string tankInfoID, Vector3 pos, Quaternion rot, Boo.Lang.ICallable callback)
	{
		bool safe = true;
		foreach (GameObject tankObj in GameObject.FindGameObjectsWithTag("Tank"))
		{
			Vector3 pos2D = new Vector3(tankObj.transform.position.x, pos.y, tankObj.transform.position.z);
			safe = safe && Vector3.Distance(pos2D, pos) > 6;
		}
		callback.Call(new object[] { safe, tankID, teamID, tankInfoID, pos, rot });
	}

	/// <summary>
	/// Puts the bought upgrade levels on top of the tank's TankInfo values.
	/// </summary>
	public virtual void ApplyUpgradeInfo(UserUpgradeInfo upgradeInfo, TK_TankCtl tankCtl)
	{
		tankCtl.maxArmor += 10 * upgradeInfo.GetUpgradeValByKey("ARMOR");
		tankCtl.currentArmor = tankCtl.maxArmor;
		tankCtl.maxSpeed += 0.5f * upgradeInfo.GetUpgradeValByKey("ENGINE");
		tankCtl.reloadTime *= 1 - 0.1f * upgradeInfo.GetUpgradeValByKey("RELOAD");
		tankCtl.shellPower = (tankCtl.shellType + upgradeInfo.GetUpgradeValByKey("SHELL") + 1) * 10;
		tankCtl.maxFuel += 20 * upgradeInfo.GetUpgradeValByKey("FUEL");
		tankCtl.currentFuel = tankCtl.maxFuel;
		tankCtl.hawkeyeRadius += 3 * upgradeInfo.GetUpgradeValByKey("HAWKEYE");
		tankCtl.itemRadius += 2 * upgradeInfo.GetUpgradeValByKey("MAGNET");
		tankCtl.turnSpeed += 6 * upgradeInfo.GetUpgradeValByKey("GREASE");
	}
}
