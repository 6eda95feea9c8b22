/*
 * Drives one player tank from the keyboard. Start spawns TANK0 at the origin through the scene's
 * TankKitManager, Update maps held keys to firing, gear, hull turn, turret turn and gun movement,
 * and an on-screen button loads the Menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class TKD_SimpleDemoCtl : MonoBehaviour
{
	public TK_Manager tankMngObj;
	public TK_TankCtl myTankCtl;
	
	public virtual new void Start()
	{
		tankMngObj = (TK_Manager)GameObject.Find("TankKitManager").GetComponent(typeof(TK_Manager));
		myTankCtl = tankMngObj.SpawnTank("PlayerTank", "Player", "TANK0", new Vector3(0, 0, 0), Quaternion.Euler(0, 180, 0));
		myTankCtl.autoFireFlag = false;
	}
	
	public virtual new void Update()
	{
		if (Input.GetKey(KeyCode.Space))
		{
			myTankCtl.Fire();
		}
		// With neither W nor S held, the gear is reset to 0 each frame. Hull, turret and gun
		// receive calls only while their keys are held.
		if (Input.GetKey(KeyCode.W))
		{
			myTankCtl.SetGear(1);
		}
		else if (Input.GetKey(KeyCode.S))
		{
			myTankCtl.SetGear(-1);
		}
		else
		{
			myTankCtl.SetGear(0);
		}
		if (Input.GetKey(KeyCode.A))
		{
			myTankCtl.BodyRotateByDirection(-1);
		}
		else if (Input.GetKey(KeyCode.D))
		{
			myTankCtl.BodyRotateByDirection(1);
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			myTankCtl.TurnTurret(-1);
		}
		else if (Input.GetKey(KeyCode.RightArrow))
		{
			myTankCtl.TurnTurret(1);
		}
		if (Input.GetKey(KeyCode.UpArrow))
		{
			myTankCtl.MoveGun(-1);
		}
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			myTankCtl.MoveGun(1);
		}
	}
	
	public virtual new void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width / 2 - 100, 550, 200, 50), "Goto Menu"))
		{
			Application.LoadLevel("Menu");
		}
	}
	
}
