using System;
using UnityEngine;

/// <summary>
/// An item dropped by a destroyed tank, worth gold to the tank that it is sent to.
/// </summary>
[Serializable]
public class TK_ItemCtl : MonoBehaviour
{
	public Transform target;
	public int gold;
}
