using System;
using UnityEngine;

/// <summary>
/// The component of every spawned tank.
/// </summary>
[Serializable]
public class TK_TankCtl : MonoBehaviour
{
	public string tankID;
	public string teamID;
	public Action<TK_EVENT, TK_TankCtl, GameObject, string> CallBackFunction;
	public bool autoFireFlag;
	public bool navMeshOn;
	public int maxArmor;
	public int currentArmor;
	public float maxSpeed;
	public float currentVelocity;
	public float reloadTime;
	public int shellType;
	public int shellCapacity;
	public float resupplyTime;
	public float maxFuel;
	public float hawkeyeRadius;
	public int gold;
	public Transform aimTarget;
	public Vector3 lastAimPosition;

	public virtual void SetGear(int gear)
	{
	}

	public virtual void BodyRotateByDirection(int direction)
	{
	}

	public virtual void TurnTurret(int direction)
	{
	}

	public virtual void MoveGun(int direction)
	{
	}

	public virtual void Fire()
	{
	}

	public virtual float GetReloadTime()
	{
		return 0;
	}

	public virtual void SetMoveTarget(Vector3 point)
	{
	}

	public virtual void SetFlowText(string text)
	{
		((TextMesh)GetComponent(typeof(TextMesh))).text = text;
	}
}
