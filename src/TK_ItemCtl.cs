using System;
using UnityEngine;

/// <summary>
/// An item dropped by a destroyed tank, tagged "Item": it waits to be detected, then flies to its
/// target tank and gives it its gold (OnGetItem with "GOLD;" and the amount).
/// </summary>
[Serializable]
public class TK_ItemCtl : MonoBehaviour
{
	public Transform target;
	public int gold;
	public float speed = 20;

	public virtual void Awake()
	{
		gameObject.tag = "Item";
	}

	public virtual void Update()
	{
		if (!target)
		{
			return;
		}
		Vector3 way = target.position - transform.position;
		if (way.magnitude > speed * Time.deltaTime)
		{
			transform.position = transform.position + way * (speed * Time.deltaTime / way.magnitude);
			return;
		}
		((TK_TankCtl)target.GetComponent(typeof(TK_TankCtl))).SendEvent(TK_EVENT.OnGetItem, gameObject, "GOLD;" + gold);
		UnityEngine.Object.Destroy(gameObject);
	}
}
