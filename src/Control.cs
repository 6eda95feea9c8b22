using System;
using UnityEngine;

/// <summary>
/// The on-screen controls of the manual drive: the buttons set their flags, the joystick and the
/// touch pad their axes. Tank counts the live tanks during each frame, so that the battle can tell
/// when only the player's tank is left; quitW and quitL flag the win and the loss.
/// </summary>
[Serializable]
public class Control : MonoBehaviour
{
	public static bool quitL;
	public static bool quitW;
	public static int Tank;
	public GameObject healingButt;
	public bool healing_Tank;
	public bool fire_Tank;
	public bool shot;
	public float x1;
	public float y1;
	public float x2;
	public float y2;

	/// <summary>
	/// A new battle starts with no win, no loss and no count.
	/// </summary>
	public virtual void Start()
	{
		quitL = false;
		quitW = false;
		Tank = 0;
	}

	public virtual void Update()
	{
		Tank += GameObject.FindGameObjectsWithTag("Tank").Length;
	}
}
