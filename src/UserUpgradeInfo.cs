using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's upgrade levels and lock state of the tank id, saved in PlayerPrefs under
/// "UPGRADE_" + id, and the player's gold, one purse under "GOLD" for every tank.
/// </summary>
[Serializable]
public class UserUpgradeInfo
{
	public string id;
	public Dictionary<string, float> values = new Dictionary<string, float>();

	/// <summary>
	/// Loads the record of id: a tank never saved has every level 0 and is locked, but for TANK0, the
	/// starting tank.
	/// </summary>
	public virtual void LoadUpgradeInfo()
	{
		values.Clear();
		values["LOCK"] = id == "TANK0" ? 0 : 1;
		foreach (string pair in PlayerPrefs.GetString("UPGRADE_" + id).Split(';'))
		{
			string[] keyVal = pair.Split('=');
			if (keyVal.Length == 2)
			{
				values[keyVal[0]] = float.Parse(keyVal[1], CultureInfo.InvariantCulture);
			}
		}
	}

	public virtual int GetUpgradeValByKey(string key)
	{
		float val = 0;
		if (key == "GOLD")
		{
			float.TryParse(PlayerPrefs.GetString("GOLD"), NumberStyles.Float, CultureInfo.InvariantCulture, out val);
		}
		else
		{
			values.TryGetValue(key, out val);
		}
		return (int)val;
	}

	/// <summary>
	/// Keeps the value and writes it through to PlayerPrefs.
	/// </summary>
	public virtual void SetUpgradeValByKey(string key, float value)
	{
		if (key == "GOLD")
		{
			PlayerPrefs.SetString("GOLD", value.ToString(CultureInfo.InvariantCulture));
			return;
		}
		values[key] = value;
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, float> pair in values)
		{
			pairs.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
		}
		PlayerPrefs.SetString("UPGRADE_" + id, string.Join(";", pairs));
	}
}
