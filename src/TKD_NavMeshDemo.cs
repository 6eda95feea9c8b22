/*
 * Runs a top-down demo in which mouse clicks direct a NavMesh-enabled player tank. A left click on
 * the ground sets its move target, a left click on a tank sets its aim target, and a right click
 * asks TK_Manager for a safe spawn of an extra enemy. Start spawns enemies at Respawn-tagged
 * points and the player at the origin, all firing on their own, and points the camera straight
 * down. Every tank reports to CallBackFunc, which logs through PutMsg, and SafeSpawnCallable
 * carries the spawn check's answer to SafeSpawnCallBack.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TKD_NavMeshDemo : MonoBehaviour
{
	public TK_Manager tankMngObj;

	public TK_TankCtl myTankCtl;

	public string myTankID;

	public Camera currentCamera;

	public TankInfo tmpTankInfoObj;

	public UserUpgradeInfo upgradeInfo;

	public GameObject itemPrefab;

	public LineRenderer lineRenderer;

	public int segments;

	public string displayBuffer;

	public string[] msgRingBuffer;

	public int msgIdx;

	public TKD_NavMeshDemo()
	{
	}

	/// <summary>
	/// Each event is logged first and param is split on ';'. OnGetItem adds the integer in the
	/// second field to the saved gold.
	/// </summary>
	public virtual void CallBackFunc(TK_EVENT eid, TK_TankCtl tkCtl, GameObject go, string param)
	{
		string[] parts = param.Split(";"[0]);
		TK_ItemCtl itemCtl = null;
		TK_TankCtl otherTank = null;
		PutMsg(Time.time + " Event : " + eid + " from " + tkCtl.tankID);
		TK_EVENT evt = eid;
		if (evt == TK_EVENT.OnHello)
		{
			tkCtl.SetFlowText(tkCtl.currentArmor + "/" + tkCtl.maxArmor);
			return;
		}
		if (evt == TK_EVENT.OnCollision)
		{
			return;
		}
		if (evt == TK_EVENT.OnReadyToFire)
		{
			return;
		}
		if (evt == TK_EVENT.OnOutOfGas)
		{
			return;
		}
		if (evt == TK_EVENT.OnMoveDone)
		{
			return;
		}
		if (evt == TK_EVENT.OnHit)
		{
			tkCtl.SetFlowText(tkCtl.currentArmor + "/" + tkCtl.maxArmor);
			PutMsg(param);
			return;
		}
		if (evt == TK_EVENT.OnOutOfAmmo)
		{
			return;
		}
		if (evt == TK_EVENT.OnGetItem)
		{
			upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") + UnityBuiltins.parseInt(parts[1]));
			return;
		}
		if (evt == TK_EVENT.OnDetectTank)
		{
			otherTank = (TK_TankCtl)go.GetComponent(typeof(TK_TankCtl));
			// A tank that spots an enemy aims at it and stops where it stands by making its own
			// position the move target.
			if (otherTank && tkCtl.teamID != otherTank.teamID)
			{
				tkCtl.aimTarget = go.transform;
				tkCtl.SetMoveTarget(tkCtl.transform.position);
			}
			return;
		}
		if (evt == TK_EVENT.OnDetectItem)
		{
			itemCtl = (TK_ItemCtl)go.GetComponent(typeof(TK_ItemCtl));
			if (itemCtl && !itemCtl.target)
			{
				itemCtl.target = tkCtl.transform;
			}
			return;
		}
		if (evt == TK_EVENT.OnBye)
		{
			// A destroyed enemy drops an item 3 units up that carries that tank's gold. The
			// player's aim is cleared if it pointed at that tank.
			if (tkCtl != myTankCtl)
			{
				itemCtl = (TK_ItemCtl)((GameObject)UnityEngine.Object.Instantiate(itemPrefab, new Vector3(tkCtl.transform.position.x, tkCtl.transform.position.y + 3f, tkCtl.transform.position.z), tkCtl.transform.rotation)).GetComponent(typeof(TK_ItemCtl));
				itemCtl.gold = tkCtl.gold;
				if (tkCtl.transform == myTankCtl.aimTarget)
				{
					myTankCtl.aimTarget = null;
				}
			}
			else
			{
				UnityEngine.Debug.Log("Game Over...");
			}
		}
		else
		{
			UnityEngine.Debug.Log("Bad EventID : " + eid + " From " + tkCtl.tankID);
		}
	}

	public virtual void Start()
	{
		tankMngObj = (TK_Manager)GameObject.Find("TankKitManager").GetComponent(typeof(TK_Manager));
		msgRingBuffer = new string[20];
		msgIdx = 0;
		myTankID = PlayerPrefs.GetString("myTankID");
		if (myTankID == string.Empty)
		{
			myTankID = "TANK0";
		}
		tmpTankInfoObj = tankMngObj.GetTankInfoByID(myTankID);
		upgradeInfo = new UserUpgradeInfo();
		upgradeInfo.id = myTankID;
		upgradeInfo.LoadUpgradeInfo();
		GameObject[] points = GameObject.FindGameObjectsWithTag("Respawn");
		TK_TankCtl enemyTank;
		for (int i = 0; i < points.Length; i++)
		{
			// Info IDs run from TANK0 to TANK11, because Random.Range excludes its int upper
			// bound.
			enemyTank = tankMngObj.SpawnTank("EnemyTank", "Enemy", "TANK" + UnityEngine.Random.Range(0, 12), points[i].transform.position, points[i].transform.rotation);
			enemyTank.autoFireFlag = true;
			enemyTank.CallBackFunction = CallBackFunc;
		}
		myTankCtl = tankMngObj.SpawnTank("PlayerTank", "Player", myTankID, new Vector3(0, 0, 0), Quaternion.identity);
		myTankCtl.CallBackFunction = CallBackFunc;
		// The player also fires on its own, so clicks only choose move and aim targets.
		myTankCtl.autoFireFlag = true;
		myTankCtl.navMeshOn = true;
		tankMngObj.ApplyUpgradeInfo(upgradeInfo, myTankCtl);
		currentCamera = Camera.main;
		// The camera sits 80 units up, pitched 90 degrees to look straight down, with a 70 degree
		// field of view.
		int cameraHeight = 80;
		Vector3 position = currentCamera.transform.position;
		position.y = cameraHeight;
		currentCamera.transform.position = position;
		int cameraPitch = 90;
		Vector3 eulerAngles = currentCamera.transform.eulerAngles;
		eulerAngles.x = cameraPitch;
		currentCamera.transform.eulerAngles = eulerAngles;
		currentCamera.fov = 70f;
		lineRenderer = (LineRenderer)gameObject.AddComponent(typeof(LineRenderer));
		lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
		lineRenderer.SetColors(Color.yellow, Color.red);
		lineRenderer.SetWidth(0.2f, 0.2f);
		segments = 36;
		// The vertex count is set once for 37 points. DrawCircle fills them each frame, or sets
		// the count to 0 once the player tank is gone.
		lineRenderer.SetVertexCount(segments + 1);
	}

	public virtual void DrawCircle()
	{
		float radius = default(float);
		radius = 0f;
		float posY = 4f;
		float height = default(float);
		height = 0f;
		// The angle starts at 10 degrees and steps by 360/36 = 10, so the 37th point, at 370
		// degrees, lands on the first and closes the ring.
		float angle = 10f;
		if (!myTankCtl)
		{
			lineRenderer.SetVertexCount(0);
			return;
		}
		for (int i = 0; i < segments + 1; i++)
		{
			radius = Mathf.Sin(Mathf.Deg2Rad * angle) * myTankCtl.hawkeyeRadius + myTankCtl.transform.position.x;
			posY = myTankCtl.transform.position.y + 4f;
			height = Mathf.Cos(Mathf.Deg2Rad * angle) * myTankCtl.hawkeyeRadius + myTankCtl.transform.position.z;
			lineRenderer.SetPosition(i, new Vector3(radius, posY, height));
			angle += 360f / segments;
		}
	}

	public virtual void Update()
	{
		DrawCircle();
		if (!myTankCtl)
		{
			return;
		}
		// The camera follows the tank in x and z but keeps its own height, which the scroll wheel
		// changes.
		float cameraHeight = currentCamera.transform.position.y;
		currentCamera.transform.position = myTankCtl.gameObject.transform.position;
		Vector3 position = currentCamera.transform.position;
		position.y = cameraHeight;
		currentCamera.transform.position = position;
		Ray ray = default(Ray);
		RaycastHit hitInfo = default(RaycastHit);
		if (Input.GetMouseButtonDown(0))
		{
			ray = currentCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hitInfo))
			{
				// A hit on a tank's collider makes that tank the aim target. Any other hit sets
				// the move target and moves the object named "Cube" 3 units above the point.
				if (hitInfo.collider.gameObject.GetComponent(typeof(TK_TankCtl)) != null)
				{
					myTankCtl.aimTarget = hitInfo.collider.gameObject.transform;
				}
				else
				{
					myTankCtl.SetMoveTarget(hitInfo.point);
					GameObject.Find("Cube").transform.position = new Vector3(hitInfo.point.x, hitInfo.point.y + 3f, hitInfo.point.z);
				}
			}
		}
		if (Input.GetMouseButtonDown(1))
		{
			ray = currentCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hitInfo))
			{
				// SpawnTankSafe reports its result through the callable, which forwards it to
				// SafeSpawnCallBack.
				tankMngObj.SpawnTankSafe("EnemyTank", "Enemy", "TANK4", hitInfo.point, Quaternion.identity, new SafeSpawnCallable(this));
			}
		}
		// Scrolling down raises the camera 1 unit per frame, and scrolling up lowers it by the
		// same amount.
		if (Input.GetAxis("Mouse ScrollWheel") < 0f)
		{
			float raisedY = currentCamera.transform.position.y + 1;
			Vector3 raisedPosition = currentCamera.transform.position;
			raisedPosition.y = raisedY;
			currentCamera.transform.position = raisedPosition;
		}
		if (Input.GetAxis("Mouse ScrollWheel") > 0f)
		{
			float loweredY = currentCamera.transform.position.y - 1;
			Vector3 loweredPosition = currentCamera.transform.position;
			loweredPosition.y = loweredY;
			currentCamera.transform.position = loweredPosition;
		}
	}

	/// <summary>
	/// When the spot is safe, this spawns a self-firing tank with the given IDs, wires it to
	/// CallBackFunc and points the player's aim at it. Otherwise it only logs.
	/// </summary>
	public virtual void SafeSpawnCallBack(bool safe, string tankID, string teamID, string tankInfoID, Vector3 pos, Quaternion rot)
	{
		if (safe)
		{
			UnityEngine.Debug.Log("spawn tank on that position. It's safe");
			TK_TankCtl spawnedTank = tankMngObj.SpawnTank(tankID, teamID, tankInfoID, pos, rot);
			spawnedTank.autoFireFlag = true;
			spawnedTank.CallBackFunction = CallBackFunc;
			myTankCtl.aimTarget = spawnedTank.gameObject.transform;
		}
		else
		{
			UnityEngine.Debug.Log("Can't spawn that position. It's not safe");
		}
	}

	public virtual void OnGUI()
	{
		GUI.Label(new Rect(120, 50, 240, 50), tankMngObj.ip_I18NObj.GetGlobalString(tmpTankInfoObj.name));
		// "ST2001" is a localized format string, filled by position with these 12 values: base
		// stats interleaved with upgrade levels, then gold.
		string text = string.Format(tankMngObj.ip_I18NObj.GetGlobalString("ST2001"), new object[12]
		{
			tmpTankInfoObj.maxArmor,
			upgradeInfo.GetUpgradeValByKey("ARMOR"),
			tmpTankInfoObj.maxSpeed,
			upgradeInfo.GetUpgradeValByKey("ENGINE"),
			tmpTankInfoObj.reloadTime,
			upgradeInfo.GetUpgradeValByKey("RELOAD"),
			upgradeInfo.GetUpgradeValByKey("SHELL"),
			tmpTankInfoObj.shellCapacity,
			tmpTankInfoObj.resupplyTime,
			tmpTankInfoObj.maxFuel,
			upgradeInfo.GetUpgradeValByKey("FUEL"),
			tmpTankInfoObj.gold
		});
		GUI.Label(new Rect(120, 70, 840, 50), text);
		float reloadTime = 0;
		reloadTime = myTankCtl.GetReloadTime();
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 60, 200, 50), "Back to Menu"))
		{
			Application.LoadLevel("Menu");
		}
		// Shows the event log that PutMsg builds, capped at 4096 characters.
		GUI.TextArea(new Rect(5, 400, 360, 240), displayBuffer, 4096);
	}

	/// <summary>
	/// Stores msg in the 20-slot ring, wrapping to slot 0 when it is full, and rebuilds
	/// displayBuffer from at most 14 of the newest entries, oldest first, stopping at an empty
	/// slot. For example, after the 21st message msgIdx is 1, so slot 0 is read, then slots 19, 18
	/// and so on backwards.
	/// </summary>
	public virtual void PutMsg(string msg)
	{
		string result = null;
		int lineCount;
		int idx;
		if (msgIdx < msgRingBuffer.Length)
		{
			msgRingBuffer[msgIdx++] = msg;
		}
		else
		{
			msgIdx = 0;
			msgRingBuffer[msgIdx++] = msg;
		}
		lineCount = 0;
		while (lineCount < 14)
		{
			idx = msgIdx - 1 >= 0 ? msgIdx - 1 : msgRingBuffer.Length - 1;
			idx -= lineCount;
			if (idx < 0)
			{
				idx += msgRingBuffer.Length;
			}
			if (string.IsNullOrEmpty(msgRingBuffer[idx]))
			{
				break;
			}
			result = msgRingBuffer[idx] + "\n" + result;
			lineCount++;
		}
		displayBuffer = result;
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Adapts the Boo ICallable that SpawnTankSafe takes into a call on the owning demo.
	/// </summary>
	private class SafeSpawnCallable : Boo.Lang.ICallable
	{
		private readonly TKD_NavMeshDemo owner;

		public SafeSpawnCallable(TKD_NavMeshDemo owner)
		{
			this.owner = owner;
		}

		public object Call(object[] args)
		{
			// Arguments must arrive in the order safe, tankID, teamID, tankInfoID, position,
			// rotation. A different type in any slot makes its cast throw.
			owner.SafeSpawnCallBack((bool)args[0], (string)args[1], (string)args[2], (string)args[3], (Vector3)args[4], (Quaternion)args[5]);
			return null;
		}
	}
}
