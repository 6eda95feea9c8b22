/*
 * Drives the player's tank in a manual-drive scene from on-screen controls and cross-platform
 * axes, while enemy tanks fire on their own. Start uses TK_Manager to spawn the enemies and the
 * player tank, applies saved upgrades, and routes every spawned tank's events to CallBackFunc.
 * Each frame, Update sets the engine volume, offers a paid repair, aims from a fixed screen point,
 * orbits the camera pivot, and turns stick axes into gear and body rotation. LateUpdate then
 * raises the static Control flags, and PutMsg keeps a rolling event log.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using UnityStandardAssets.CrossPlatformInput;

[Serializable]
public class TKD_ManualDCtl : MonoBehaviour
{
	public GameObject cameraPiv;

	public float lastFire;

	public Control control;

	public TextMesh fuel;

	public TextMesh shell;

	public TextMesh gold;

	public TextMesh Text;

	public Texture2D aim;

	private float ellipsedTime;

	private float timeStep;

	private int t;

	private float xT;

	private float yT;

	public TK_Manager tankMngObj;

	public TK_TankCtl myTankCtl;

	public string myTankID;

	public Camera currentCamera;

	public TankInfo tmpTankInfoObj;

	public UserUpgradeInfo upgradeInfo;

	public GameObject itemPrefab;

	public AudioSource audioCtl;

	public LineRenderer lineRenderer;

	public int segments;

	public float aimByMouseTick;

	public float myX;

	public float myY;

	public bool showAim;

	public string displayBuffer;

	/// <summary>
	/// msgRingBuffer keeps the last 20 messages, msgIdx is the slot the next one goes into, and
	/// displayBuffer holds the text that PutMsg builds from them.
	/// </summary>
	public string[] msgRingBuffer;

	public int msgIdx;


	public TKD_ManualDCtl()
	{
		showAim = true;
	}

	public virtual void Awake()
	{
		timeStep = 666.6667f;
		t = 0;
		// The engine loop starts at load, and Update only switches its volume between 0.03 when
		// stopped and 0.07 when moving.
		audioCtl = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		audioCtl.clip = (AudioClip)Resources.Load("tank_engine");
		audioCtl.loop = true;
		audioCtl.volume = 0.03f;
		audioCtl.Play();
	}

	/// <summary>
	/// Every event is logged through PutMsg before it is handled, and param is split on ';'. Any
	/// event that no branch handles falls to the final else and is logged as a bad ID.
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
			// Gold is stored as a float in the upgrade info and the item amount is parsed from the
			// second payload field; SetUpgradeValByKey saves the sum to PlayerPrefs.
			upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") + UnityBuiltins.parseInt(parts[1]));
			return;
		}
		if (evt == TK_EVENT.OnDetectTank)
		{
			otherTank = (TK_TankCtl)go.GetComponent(typeof(TK_TankCtl));
			// Only a tank from another team becomes the aim target, so same-team detections are
			// ignored.
			if (otherTank && tkCtl.teamID != otherTank.teamID)
			{
				tkCtl.aimTarget = go.transform;
			}
			return;
		}
		if (evt == TK_EVENT.OnDetectItem)
		{
			itemCtl = (TK_ItemCtl)go.GetComponent(typeof(TK_ItemCtl));
			// An item is claimed by the first tank that detects it, and later detections leave its
			// target unchanged.
			if (itemCtl && !itemCtl.target)
			{
				itemCtl.target = tkCtl.transform;
			}
			return;
		}
		if (evt == TK_EVENT.OnBye)
		{
			// A destroyed enemy drops an item 3 units above where it died, and the item is always
			// targeted at the player's tank.
			if (tkCtl != myTankCtl)
			{
				itemCtl = (TK_ItemCtl)((GameObject)UnityEngine.Object.Instantiate(itemPrefab, new Vector3(tkCtl.transform.position.x, tkCtl.transform.position.y + 3f, tkCtl.transform.position.z), tkCtl.transform.rotation)).GetComponent(typeof(TK_ItemCtl));
				itemCtl.target = myTankCtl.transform;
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
		xT = Screen.width / 2f;
		yT = 3f * (Screen.height / 4f);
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
			// One enemy is spawned per Respawn-tagged object, with an info ID from TANK0 to TANK11
			// because Random.Range excludes its int upper bound. Each enemy is also handed to the
			// RandomMove component on its spawn point.
			enemyTank = tankMngObj.SpawnTank("EnemyTank", "Enemy", "TANK" + UnityEngine.Random.Range(0, 12), points[i].transform.position, points[i].transform.rotation);
			enemyTank.autoFireFlag = true;
			enemyTank.CallBackFunction = CallBackFunc;
			((RandomMove)points[i].GetComponent(typeof(RandomMove))).myTankCtl = enemyTank;
		}
		Transform playerSpawn = GameObject.Find("player spawn").transform;
		// The player tank spawns at the "player spawn" object and does not fire on its own. Saved
		// upgrades are applied only after it exists.
		myTankCtl = tankMngObj.SpawnTank("PlayerTank", "Player", myTankID, playerSpawn.position, Quaternion.identity);
		myTankCtl.CallBackFunction = CallBackFunc;
		myTankCtl.autoFireFlag = false;
		tankMngObj.ApplyUpgradeInfo(upgradeInfo, myTankCtl);
		currentCamera = Camera.main;
		lineRenderer = (LineRenderer)gameObject.AddComponent(typeof(LineRenderer));
		lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
		lineRenderer.SetColors(Color.yellow, Color.red);
		lineRenderer.SetWidth(0.2f, 0.2f);
		segments = 36;
		TK_Manager.turn = 0;
		myTankCtl.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
	}

	public virtual void DrawCircle()
	{
		float radius = default(float);
		radius = 0f;
		float posY = 4f;
		float height = default(float);
		height = 0f;
		float angle = 10f;
		if (!myTankCtl)
		{
			lineRenderer.SetVertexCount(0);
			return;
		}
		lineRenderer.SetVertexCount(segments + 1);
		for (int i = 0; i < segments + 1; i++)
		{
			// The ring lies in the XZ plane, 4 units above the tank.
			radius = Mathf.Sin(Mathf.Deg2Rad * angle) * myTankCtl.hawkeyeRadius + myTankCtl.transform.position.x;
			posY = myTankCtl.transform.position.y + 4f;
			height = Mathf.Cos(Mathf.Deg2Rad * angle) * myTankCtl.hawkeyeRadius + myTankCtl.transform.position.z;
			lineRenderer.SetPosition(i, new Vector3(radius, posY, height));
			angle += 360f / segments;
		}
	}

	public virtual void Update()
	{
		// The Control button flags are compared with pressed and cleared once their action runs,
		// so one press acts only once.
		bool pressed = true;
		if (myTankCtl.currentVelocity == 0)
		{
			audioCtl.volume = 0.03f;
		}
		else
		{
			audioCtl.volume = 0.07f;
		}
		// A repair costs 10 gold for 10 armor, and the button shows only when armor is below
		// maximum and at least 10 gold remain, so gold never goes negative.
		if (myTankCtl.currentArmor < myTankCtl.maxArmor && upgradeInfo.GetUpgradeValByKey("GOLD") >= 10f)
		{
			control.healingButt.gameObject.SetActive(true);
			if (control.healing_Tank == pressed)
			{
				myTankCtl.currentArmor += 10;
				if (myTankCtl.currentArmor > myTankCtl.maxArmor)
				{
					myTankCtl.currentArmor = myTankCtl.maxArmor;
				}
				upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - 10);
				myTankCtl.SetFlowText(myTankCtl.currentArmor + "/" + myTankCtl.maxArmor);
				control.healing_Tank = false;
			}
		}
		else
		{
			control.healingButt.gameObject.SetActive(false);
		}
		lineRenderer.SetVertexCount(0);
		RaycastHit hitInfo = default(RaycastHit);
		Ray ray = default(Ray);
		if (!myTankCtl)
		{
			return;
		}
		xT = (float)(Screen.width * 0.5);
		yT = (float)(Screen.height * 0.8);
		// The aim raycast runs at most every 0.1 s from screen centre at 80% height. A miss keeps
		// the previous lastAimPosition.
		if (Time.time > aimByMouseTick)
		{
			aimByMouseTick = Time.time + 0.1f;
			ray = currentCamera.ScreenPointToRay(new Vector3(xT, yT, 0f));
			if (Physics.Raycast(ray, out hitInfo))
			{
				myTankCtl.lastAimPosition = hitInfo.point;
			}
		}
		// The pivot follows the tank. Each frame, y2 tilts it 10 degrees per unit, and myX, which
		// eases toward x2, turns it 30 degrees per unit.
		cameraPiv.transform.position = myTankCtl.gameObject.transform.position;
		myX = Mathf.Lerp(myX, control.x2, Time.deltaTime * 1.5f);
		cameraPiv.transform.eulerAngles = new Vector3((float)(cameraPiv.transform.eulerAngles.x + control.y2 * 10.0), (float)(cameraPiv.transform.eulerAngles.y - myX * 30.0), 0);
		// Pitch is held within 0 to 40 degrees. An upward tilt (Euler x between 300 and 360) snaps
		// to 0, and x between 40 and 300 is cut to 40. For example, 350 becomes 0 and 55 becomes
		// 40.
		if (cameraPiv.transform.eulerAngles.x >= 360 || cameraPiv.transform.eulerAngles.x <= 300)
		{
			if (cameraPiv.transform.eulerAngles.x > 40)
			{
				cameraPiv.transform.eulerAngles = new Vector3(40, cameraPiv.transform.eulerAngles.y, 0);
			}
		} else
		{
			cameraPiv.transform.eulerAngles = new Vector3(0, cameraPiv.transform.eulerAngles.y, 0);
		}
		// A fire press shoots once and sets lastFire to the time the reload ends. The shot flag is
		// cleared only after that time.
		if (control.fire_Tank == pressed)
		{
			myTankCtl.Fire();
			control.fire_Tank = false;
			lastFire = Time.time + myTankCtl.reloadTime;
		}
		if (control.shot == pressed && Time.time > lastFire)
		{
			control.shot = false;
		}
		control.y1 = CrossPlatformInputManager.GetAxis("Vertical");
		control.x1 = CrossPlatformInputManager.GetAxis("Horizontal");
		if (control.y1 > 0.5f)
		{
			myTankCtl.SetGear(1);
		}
		else
		{
			if (control.y1 < -0.5f)
			{
				myTankCtl.SetGear(-1);
			}
			else
			{
				myTankCtl.SetGear(0);
			}
		}
		// Horizontal input past ±0.25 turns the body. While reversing (vertical below -0.25), the
		// sign flips, so x1 > 0.25 gives -1 instead of 1.
		if (control.y1 < -0.25f)
		{
			if (control.x1 >= -0.25f)
			{
				if (control.x1 > 0.25f)
				{
					myTankCtl.BodyRotateByDirection(-1);
				}
			}
			else
			{
				myTankCtl.BodyRotateByDirection(1);
			}
		}
		else
		{
			if (control.x1 >= -0.25f)
			{
				if (control.x1 > 0.25f)
				{
					myTankCtl.BodyRotateByDirection(1);
				}
			}
			else
			{
				myTankCtl.BodyRotateByDirection(-1);
			}
		}
		GUI_Update();
	}

	public virtual void LateUpdate()
	{
		// Armor at exactly 0 sets Control.quitL. Control.Tank equal to 1 sets Control.quitW, and
		// any other value is reset to 0.
		if (myTankCtl.currentArmor == 0)
		{
			Control.quitL = true;
		}
		if (Control.Tank == 1)
		{
			Control.quitW = true;
		}
		else
		{
			Control.Tank = 0;
		}
	}

	public virtual void GUI_Update()
	{
		gold.text = upgradeInfo.GetUpgradeValByKey("GOLD").ToString();
		Text.text = control.x2 + "/" + control.y2;
	}

	public virtual void HideAim()
	{
		showAim = false;
	}

	public virtual void ShowAim()
	{
		showAim = true;
	}

	public virtual void OnGUI()
	{
		if (showAim)
		{
			// GUI rects measure y from the top, while yT is measured from the screen bottom, so
			// Screen.height - yT is used. The 100x100 label is centred on the aim point.
			GUI.Label(new Rect(xT - 50f, Screen.height - yT - 50f, 100f, 100f), aim);
		}
	}

	/// <summary>
	/// Writes msg into the 20-slot ring, wrapping to slot 0 when it is full, then rebuilds
	/// displayBuffer from up to 14 of the newest messages, oldest first, each followed by a
	/// newline.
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
			// Walks back from the newest slot and wraps below 0 to slot 19, stopping at the first
			// empty slot. For example, after three messages msgIdx is 3, so slots 2, 1 and 0 are
			// read, then slot 19 is empty, giving "m1\nm2\nm3\n".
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
}
