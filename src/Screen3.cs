using System;
using UnityEngine;

/// <summary>
/// The garage's on-screen buttons: a press sets its flag, and TKD_SettingCtl clears it once handled.
/// </summary>
[Serializable]
public class Screen3 : MonoBehaviour
{
	public bool buy;
	public bool back;
	public bool next_Tank;
	public bool back_Tank;
	public bool shell_Tank;
	public bool reload_Tank;
	public bool hawk_Tank;
	public bool speed_Tank;
	public bool armor_Tank;
	public bool fuel_Tank;
	public bool magnet_Tank;
	public bool grease_Tank;
}
