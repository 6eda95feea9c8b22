using System;
using UnityEngine;

/// <summary>
/// The on-screen controls of the manual drive: the buttons set their flags, the joystick and the
/// touch pad their axes.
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
}
