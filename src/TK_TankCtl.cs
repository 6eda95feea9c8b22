using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The component of every spawned tank: drives, turns, aims and fires, takes hits, detects the tanks
/// and items around it and tells its CallBackFunction of each event as (event, this tank, the other
/// object, text).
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
	/// <summary>
	/// Degrees a second that the body turns.
	/// </summary>
	public float turnSpeed = 60;
	public float maxFuel;
	public float currentFuel;
	public float reloadTime;
	public int shellType;
	public int shellPower;
	public int shellCapacity;
	public int currentShells;
	public float resupplyTime;
	public float hawkeyeRadius = 30;
	/// <summary>
	/// How near an item must be for the tank to detect it.
	/// </summary>
	public float itemRadius = 15;
	public int gold;
	public Transform aimTarget;
	/// <summary>
	/// Turret yaw from the body's facing, and gun pitch (down is positive), in degrees.
	/// </summary>
	public float turretAngle;
	public float gunAngle;
	private Vector3 aimPosition;
	private bool aimPositionSet;
	private Vector3 moveTarget;
	private bool moving;
	private float reloadLeft;
	private float resupplyLeft;
	private List<GameObject> detectedTanks = new List<GameObject>();

	/// <summary>
	/// The point to aim at while there is no live aimTarget.
	/// </summary>
	public Vector3 lastAimPosition
	{
		get
		{
			return aimPosition;
		}
		set
		{
			aimPosition = value;
			aimPositionSet = true;
		}
	}

	public virtual void SendEvent(TK_EVENT eid, GameObject other, string param)
	{
		if (CallBackFunction != null)
		{
			CallBackFunction(eid, this, other, param);
		}
	}

	public virtual void Start()
	{
		SendEvent(TK_EVENT.OnHello, gameObject, string.Empty);
	}

	public virtual void Update()
	{
		float dt = Time.deltaTime;
		if (reloadLeft > 0)
		{
			reloadLeft -= dt;
			if (reloadLeft <= 0)
			{
				reloadLeft = 0;
				SendEvent(TK_EVENT.OnReadyToFire, gameObject, string.Empty);
			}
		}
		if (currentShells == 0)
		{
			resupplyLeft -= dt;
			if (resupplyLeft <= 0)
			{
				currentShells = shellCapacity;
			}
		}
		if (moving)
		{
			Vector3 way = new Vector3(moveTarget.x - transform.position.x, 0, moveTarget.z - transform.position.z);
			if (way.magnitude <= maxSpeed * dt)
			{
				transform.position = new Vector3(moveTarget.x, transform.position.y, moveTarget.z);
				moving = false;
				SetGear(0);
				SendEvent(TK_EVENT.OnMoveDone, gameObject, string.Empty);
			}
			else
			{
				transform.eulerAngles = new Vector3(0, YawTo(moveTarget), 0);
				SetGear(1);
			}
		}
		if (currentVelocity != 0)
		{
			transform.position = transform.position + transform.rotation * Vector3.forward * (currentVelocity * dt);
			currentFuel -= dt;
			if (currentFuel <= 0)
			{
				currentFuel = 0;
				moving = false;
				SetGear(0);
				SendEvent(TK_EVENT.OnOutOfGas, gameObject, string.Empty);
			}
		}
		if (aimTarget)
		{
			turretAngle = YawTo(aimTarget.position) - transform.eulerAngles.y;
			if (autoFireFlag)
			{
				Fire();
			}
		}
		else if (aimPositionSet)
		{
			turretAngle = YawTo(aimPosition) - transform.eulerAngles.y;
		}
		Detect();
	}

	/// <summary>
	/// The world yaw in degrees that faces point from here.
	/// </summary>
	public virtual float YawTo(Vector3 point)
	{
		return (float)(Math.Atan2(point.x - transform.position.x, point.z - transform.position.z) * 180 / Math.PI);
	}

	/// <summary>
	/// OnDetectTank once each time another tank comes within hawkeyeRadius; OnDetectItem for each item
	/// with no target within itemRadius.
	/// </summary>
	public virtual void Detect()
	{
		foreach (GameObject other in GameObject.FindGameObjectsWithTag("Tank"))
		{
			bool near = Vector3.Distance(other.transform.position, transform.position) <= hawkeyeRadius;
			if (other == gameObject || near == detectedTanks.Contains(other))
			{
				continue;
			}
			if (near)
			{
				detectedTanks.Add(other);
				SendEvent(TK_EVENT.OnDetectTank, other, string.Empty);
			}
			else
			{
				detectedTanks.Remove(other);
			}
		}
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("Item"))
		{
			if (!((TK_ItemCtl)item.GetComponent(typeof(TK_ItemCtl))).target && Vector3.Distance(item.transform.position, transform.position) <= itemRadius)
			{
				SendEvent(TK_EVENT.OnDetectItem, item, string.Empty);
			}
		}
	}

	/// <summary>
	/// -1 backward, 0 stop, 1 forward at maxSpeed along the tank's facing; no gear moves it without fuel.
	/// </summary>
	public virtual void SetGear(int gear)
	{
		currentVelocity = currentFuel > 0 ? gear * maxSpeed : 0;
	}

	/// <summary>
	/// Turns the body left (-1) or right (1) for this frame.
	/// </summary>
	public virtual void BodyRotateByDirection(int direction)
	{
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + direction * turnSpeed * Time.deltaTime, 0);
	}

	public virtual void TurnTurret(int direction)
	{
		turretAngle += direction * 90 * Time.deltaTime;
	}

	/// <summary>
	/// Raises (-1) or lowers (1) the gun, held between 10 degrees up and 5 down.
	/// </summary>
	public virtual void MoveGun(int direction)
	{
		gunAngle = Math.Max(-10, Math.Min(5, gunAngle + direction * 20 * Time.deltaTime));
	}

	/// <summary>
	/// When loaded and a shell is left, shoots along the gun from clear of the tank's own box: the first
	/// tank that the shot meets takes the shell's power. Then the reload runs, and after the last shell
	/// the resupply.
	/// </summary>
	public virtual void Fire()
	{
		if (reloadLeft > 0 || currentShells == 0)
		{
			return;
		}
		currentShells--;
		reloadLeft = reloadTime;
		Vector3 direction = Quaternion.Euler(gunAngle, transform.eulerAngles.y + turretAngle, 0) * Vector3.forward;
		RaycastHit hitInfo = default(RaycastHit);
		if (Physics.Raycast(new Ray(transform.position + Vector3.up * 1.5f + direction * 4, direction), out hitInfo))
		{
			TK_TankCtl other = (TK_TankCtl)hitInfo.collider.GetComponent(typeof(TK_TankCtl));
			if ((bool)other)
			{
				other.Hit(shellPower, this);
			}
		}
		if (currentShells == 0)
		{
			resupplyLeft = resupplyTime;
			SendEvent(TK_EVENT.OnOutOfAmmo, gameObject, string.Empty);
		}
	}

	/// <summary>
	/// Armor falls by damage, never below 0; at 0 the tank says OnBye and is destroyed.
	/// </summary>
	public virtual void Hit(int damage, TK_TankCtl shooter)
	{
		currentArmor = Math.Max(0, currentArmor - damage);
		SendEvent(TK_EVENT.OnHit, shooter.gameObject, shooter.tankID + " hit " + tankID + " for " + damage);
		if (currentArmor == 0)
		{
			SendEvent(TK_EVENT.OnBye, gameObject, string.Empty);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Seconds until the gun is loaded, 0 when it is.
	/// </summary>
	public virtual float GetReloadTime()
	{
		return reloadLeft;
	}

	/// <summary>
	/// With navMeshOn the tank drives itself straight to point and says OnMoveDone there; a point at
	/// its own position stops it.
	/// </summary>
	public virtual void SetMoveTarget(Vector3 point)
	{
		moveTarget = point;
		moving = navMeshOn;
	}

	public virtual void SetFlowText(string text)
	{
		((TextMesh)GetComponent(typeof(TextMesh))).text = text;
	}
}
