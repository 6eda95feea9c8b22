using System;
using UnityEngine;

/// <summary>
/// On a Respawn point: drives the tank spawned there at random, a new gear and turn every one to three
/// seconds, until the tank is gone.
/// </summary>
[Serializable]
public class RandomMove : MonoBehaviour
{
	public TK_TankCtl myTankCtl;
	public int gear;
	public int turn;
	public float nextChange;

	public virtual void Update()
	{
		if (!myTankCtl)
		{
			return;
		}
		if (Time.time >= nextChange)
		{
			nextChange = Time.time + UnityEngine.Random.Range(1, 4);
			gear = UnityEngine.Random.Range(-1, 2);
			turn = UnityEngine.Random.Range(-1, 2);
		}
		myTankCtl.SetGear(gear);
		if (turn != 0)
		{
			myTankCtl.BodyRotateByDirection(turn);
		}
	}
}
