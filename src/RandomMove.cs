using System;
using UnityEngine;

/// <summary>
/// On a Respawn point: drives the tank spawned there at random.
/// </summary>
[Serializable]
public class RandomMove : MonoBehaviour
{
	public TK_TankCtl myTankCtl;
}
