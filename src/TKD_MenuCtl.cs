/*
 * Shows a main menu of seven stacked buttons, each of which loads one demo or settings scene by
 * name when clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class TKD_MenuCtl : MonoBehaviour
{
	public virtual void OnGUI()
	{
		float top = 50f;
		// Each button is 200x50, centred horizontally and placed every 60 pixels from y 150. The
		// names passed to LoadLevel must match scenes included in the build.
		if (GUI.Button(new Rect(Screen.width / 2 - 100, top + 100f, 200f, 50f), "Simple Demo"))
		{
			Application.LoadLevel("SimpleDemo");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, top + 160f, 200f, 50f), "Auto Dirve"))
		{
			Application.LoadLevel("AutoDDemo");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, top + 220f, 200f, 50f), "Manual Drive"))
		{
			Application.LoadLevel("ManualDDemo");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, top + 280f, 200f, 50f), "Upgrade & Setting"))
		{
			Application.LoadLevel("Setting");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, top + 340f, 200f, 50f), "Bypass Demo"))
		{
			Application.LoadLevel("BypassGuideDemo");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, top + 400f, 200f, 50f), "Waypoint Demo"))
		{
			Application.LoadLevel("WaypointGuideDemo");
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 100, top + 460f, 200f, 50f), "NavMesh Demo"))
		{
			Application.LoadLevel("NavMeshDemo");
		}
	}

	public virtual void Main()
	{
	}
}
