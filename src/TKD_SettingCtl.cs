/*
 * Runs a garage screen that keeps the tank IDs known to the scene's TK_Manager in a list and
 * spawns a demo model of the selected tank. Every frame it turns the pending button flags on
 * screen3 into actions: cycling tanks, unlocking a tank with gold, or buying upgrade levels. The
 * selected ID is saved to PlayerPrefs, while levels, gold and lock state are read and written
 * through a UserUpgradeInfo whose id is kept equal to the selected tank. Start must run first,
 * because it builds the tank list and spawns the first tank. Text labels are refilled from that
 * data at the end of every GUI_Update call.
 */
using System;
using UnityScript.Lang;
using System.Collections;
using UnityEngine;

[Serializable]
public class TKD_SettingCtl : MonoBehaviour
{
	/// <summary>
	/// Screen mode read by GUI_Update. Mode 0 shows or hides controls by lock state, mode 1 also
	/// lets a locked tank be unlocked with gold, and mode 2 skips lock handling and only records
	/// the index.
	/// </summary>
	public int garage;
	public GameObject locked;
	public GameObject buy;
	public GameObject price;
	public GameObject upgrades;
	public GameObject battle;
	public GameObject home;
	public GameObject Cam;
	/// <summary>
	/// Index into tankIDarr of the last tank GUI_Update treated as available: an unlocked one in
	/// modes 0 and 1, or any tank in mode 2. A back press returns the selection to it.
	/// </summary>
	public int id;
	/// <summary>
	/// Holds the button state: GUI_Update reads its bool flags as pending presses and sets each one
	/// false after handling it.
	/// </summary>
	public Screen3 screen3;
	public TextMesh gold;
	public TextMesh nameTank;
	public TextMesh armor;
	public TextMesh armorUp;
	public TextMesh armorCost;
	public TextMesh speed;
	public TextMesh speedUp;
	public TextMesh speedCost;
	public TextMesh reload;
	public TextMesh reloadUp;
	public TextMesh reloadCost;
	public TextMesh shellT;
	public TextMesh shellTCost;
	public TextMesh shellC;
	public TextMesh resuply;
	public TextMesh fuel;
	public TextMesh fuelUp;
	public TextMesh fuelCost;
	public TextMesh goldTank;
	public TextMesh hawkUp;
	public TextMesh hawkCost;
	public TextMesh magnetUp;
	public TextMesh magnetCost;
	public TextMesh greaseUp;
	public TextMesh greaseCost;
	public TK_Manager tankMngObj;
	public TK_TankCtl myTankCtl;
	public UserUpgradeInfo upgradeInfo;
	/// <summary>
	/// Tank IDs in the order the manager's tankInfoTable keys were enumerated in Start; myTankIdx
	/// indexes this list.
	/// </summary>
	public UnityScript.Lang.Array tankIDarr = new UnityScript.Lang.Array();
	public int myTankIdx;
	public string myTankID;
	/// <summary>
	/// Installed as the spawned demo tank's callback by SpawnTank.
	/// </summary>
	public virtual new void CallBackFunc(TK_EVENT eid, TK_TankCtl tkCtl, GameObject go, string param)
	{
		string[] arr = param.Split(new char[] { ";"[0] });
		TK_ItemCtl itemCtl = null;
		TK_TankCtl tankCtl = null;
	}
	
	public virtual new void Start()
	{
		tankMngObj = (TK_Manager)GameObject.Find("TankKitManager").GetComponent(typeof(TK_Manager));
		upgradeInfo = new UserUpgradeInfo();
		// PlayerPrefs returns an empty string when the key was never saved, and that case falls
		// back to TANK0.
		myTankID = PlayerPrefs.GetString("myTankID");
		if (myTankID == string.Empty)
		{
			myTankID = "TANK0";
		}
		upgradeInfo.id = myTankID;
		upgradeInfo.LoadUpgradeInfo();
		// Collects every key in enumeration order, with i counting the position. myTankIdx ends at
		// the saved tank's index, or keeps its prior value (0 unless set in the Inspector) when no
		// key matches.
		int i = 0;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(tankMngObj.tankInfoTable.Keys);
		while (enumerator.MoveNext())
		{
			object key = enumerator.Current;
			tankIDarr.Push(key.ToString());
			UnityRuntimeServices.Update(enumerator, key);
			if (myTankID == key.ToString())
			{
				myTankIdx = i;
			}
			i++;
		}
		// SpawnTank resolves myTankID from myTankIdx and saves it before the first label refresh.
		SpawnTank();
		GUI_Update();
	}
	
	public virtual new void SpawnTank()
	{
		// DestroyImmediate removes the old model within this frame, so only one demo tank exists
		// when the new one is spawned.
		if (myTankCtl)
		{
			UnityEngine.Object.DestroyImmediate(myTankCtl.gameObject);
		}
		// The index decides the tank: the ID is re-read from tankIDarr and saved, so the same tank
		// is selected on the next Start.
		myTankID = tankIDarr[myTankIdx].ToString();
		PlayerPrefs.SetString("myTankID", myTankID);
		TankInfo tanki = tankMngObj.GetTankInfoByID(myTankID);
		// Spawned at the origin, turned 230 degrees about the vertical axis, with reloadTime 1 and
		// auto fire off.
		myTankCtl = tankMngObj.SpawnTank("DemoTank", "Demo", tankIDarr[myTankIdx].ToString(), new Vector3(0, 0, 0), Quaternion.AngleAxis(230, Vector3.up));
		myTankCtl.CallBackFunction = this.CallBackFunc;
		myTankCtl.reloadTime = 1;
		myTankCtl.autoFireFlag = false;
	}
	
	public virtual new void Update()
	{
		// Runs every frame, so each flag set on screen3 is acted on soon after it is set and is
		// then cleared.
		GUI_Update();
	}
	
	public virtual new void GUI_Update()
	{
		bool pressed = true;
		TankInfo tanki = tankMngObj.GetTankInfoByID(myTankID);
		UpgradeInfo upgradeInfo1 = null;
		int val = default(int);
		string upgradeName = null;
		// Kept in step with the selection so every upgrade, lock and gold read below targets the
		// shown tank.
		upgradeInfo.id = myTankID;
		if (garage == 0)
		{
			// LOCK 0 means unlocked: the battle, upgrade, buy, price and camera objects show.
			// Otherwise, of these six, only the locked marker shows.
			if (upgradeInfo.GetUpgradeValByKey("LOCK") == 0)
			{
				id = myTankIdx;
				battle.gameObject.SetActive(true);
				upgrades.gameObject.SetActive(true);
				buy.gameObject.SetActive(true);
				price.gameObject.SetActive(true);
				Cam.gameObject.SetActive(true);
				locked.gameObject.SetActive(false);
			}
			else
			{
				battle.gameObject.SetActive(false);
				upgrades.gameObject.SetActive(false);
				buy.gameObject.SetActive(false);
				price.gameObject.SetActive(false);
				Cam.gameObject.SetActive(false);
				locked.gameObject.SetActive(true);
			}
		}
		else if (garage == 1)
		{
			if (upgradeInfo.GetUpgradeValByKey("LOCK") == 0)
			{
				id = myTankIdx;
				battle.gameObject.SetActive(true);
				upgrades.gameObject.SetActive(true);
				locked.gameObject.SetActive(false);
				buy.gameObject.SetActive(false);
				price.gameObject.SetActive(false);
				// A buy press made while the tank is already unlocked is discarded, so it does not
				// remain pending.
				if (screen3.buy == pressed)
				{
					screen3.buy = false;
				}
			}
			else
			{
				battle.gameObject.SetActive(false);
				upgrades.gameObject.SetActive(false);
				price.gameObject.SetActive(true);
				// Unlock purchase: with 500 gold and a tank price of 300, a pending buy press
				// leaves 200 gold and sets LOCK to 0, so the next frame takes the unlocked branch
				// above.
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= tanki.gold)
				{
					locked.gameObject.SetActive(false);
					buy.gameObject.SetActive(true);
					if (screen3.buy == pressed)
					{
						upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - tanki.gold);
						upgradeInfo.SetUpgradeValByKey("LOCK", 0);
						screen3.buy = false;
					}
				}
				else
				{
					locked.gameObject.SetActive(true);
					buy.gameObject.SetActive(false);
				}
			}
		}
		else if (garage == 2)
		{
			id = myTankIdx;
		}
		// The back flag is cleared once handled, like the others, so the tank is respawned once.
		if (screen3.back == pressed)
		{
			// Restores the last available index from id, so pressing back while a locked tank is
			// shown returns to the last unlocked one.
			myTankIdx = id;
			SpawnTank();
			upgradeInfo.id = myTankID;
			upgradeInfo.LoadUpgradeInfo();
			screen3.back = false;
		}
		else if (screen3.next_Tank == pressed)
		{
			// The presses form an else-if chain, so only one is handled per frame and any other
			// set flag waits for a later frame. Wraps forward: with 3 tanks, index 2 becomes 3,
			// which exceeds 2, so it resets to 0.
			myTankIdx++;
			if (myTankIdx > tankIDarr.length - 1)
			{
				myTankIdx = 0;
			}
			SpawnTank();
			// Reloading after the spawn makes the levels and lock state read below belong to the
			// newly selected tank.
			upgradeInfo.id = myTankID;
			upgradeInfo.LoadUpgradeInfo();
			screen3.next_Tank = false;
		}
		else if (screen3.back_Tank == pressed)
		{
			// Wraps backward: index 0 becomes -1 and resets to the last index, which is 2 with 3
			// tanks.
			myTankIdx--;
			if (0 > myTankIdx)
			{
				myTankIdx = tankIDarr.length - 1;
			}
			SpawnTank();
			upgradeInfo.id = myTankID;
			upgradeInfo.LoadUpgradeInfo();
			screen3.back_Tank = false;
		}
		else if (screen3.shell_Tank == pressed)
		{
			// Every upgrade below is bought the same way. Levels run from 0 to max, the next
			// level's price is cost[level], and a purchase removes that gold and raises the level
			// by one. With max 3 and level 2, cost[2] is paid, the level becomes 3, and the cost
			// label reads max.
			upgradeName = "SHELL";
			upgradeInfo1 = tankMngObj.GetUpgradeInfoByID(upgradeName);
			val = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if (upgradeInfo1.max > val)
			{
				// Gold at least equal to the price, as for the unlock: with 100 gold a 100-gold
				// level is bought, leaving 0.
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= upgradeInfo1.cost[val])
				{
					upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - upgradeInfo1.cost[val]);
					val = val + 1;
					upgradeInfo.SetUpgradeValByKey(upgradeName, val);
					// Shell label is refreshed with no mark; the per-frame refresh at the end of
					// this method then writes the computed shell value over shellT.
					GetUpgradeButton(upgradeName, shellT, shellTCost, string.Empty);
				}
			}
			screen3.shell_Tank = false;
		}
		else if (screen3.reload_Tank == pressed)
		{
			upgradeName = "RELOAD";
			upgradeInfo1 = tankMngObj.GetUpgradeInfoByID(upgradeName);
			val = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if (upgradeInfo1.max > val)
			{
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= upgradeInfo1.cost[val])
				{
					upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - upgradeInfo1.cost[val]);
					val = val + 1;
					upgradeInfo.SetUpgradeValByKey(upgradeName, val);
					GetUpgradeButton(upgradeName, reloadUp, reloadCost, "+");
				}
			}
			screen3.reload_Tank = false;
		}
		else if (screen3.hawk_Tank == pressed)
		{
			upgradeName = "HAWKEYE";
			upgradeInfo1 = tankMngObj.GetUpgradeInfoByID(upgradeName);
			val = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if (upgradeInfo1.max > val)
			{
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= upgradeInfo1.cost[val])
				{
					upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - upgradeInfo1.cost[val]);
					val = val + 1;
					upgradeInfo.SetUpgradeValByKey(upgradeName, val);
					// Hawkeye, magnet and grease labels use the (level/10) form through
					// GetUpgradeButton1; the other upgrades use the plus-sign form.
					GetUpgradeButton1(upgradeName, hawkUp, hawkCost);
				}
			}
			screen3.hawk_Tank = false;
		}
		else if (screen3.speed_Tank == pressed)
		{
			upgradeName = "ENGINE";
			upgradeInfo1 = tankMngObj.GetUpgradeInfoByID(upgradeName);
			val = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if (upgradeInfo1.max > val)
			{
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= upgradeInfo1.cost[val])
				{
					upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - upgradeInfo1.cost[val]);
					val = val + 1;
					upgradeInfo.SetUpgradeValByKey(upgradeName, val);
					GetUpgradeButton(upgradeName, speedUp, speedCost, "+");
				}
			}
			screen3.speed_Tank = false;
		}
		else if (screen3.armor_Tank == pressed)
		{
			upgradeName = "ARMOR";
			upgradeInfo1 = tankMngObj.GetUpgradeInfoByID(upgradeName);
			val = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if (upgradeInfo1.max > val)
			{
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= upgradeInfo1.cost[val])
				{
					upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - upgradeInfo1.cost[val]);
					val = val + 1;
					upgradeInfo.SetUpgradeValByKey(upgradeName, val);
					GetUpgradeButton(upgradeName, armorUp, armorCost, "+");
				}
			}
			screen3.armor_Tank = false;
		}
		else if (screen3.fuel_Tank == pressed)
		{
			upgradeName = "FUEL";
			upgradeInfo1 = tankMngObj.GetUpgradeInfoByID(upgradeName);
			val = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if (upgradeInfo1.max > val)
			{
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= upgradeInfo1.cost[val])
				{
					upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - upgradeInfo1.cost[val]);
					val = val + 1;
					upgradeInfo.SetUpgradeValByKey(upgradeName, val);
					GetUpgradeButton(upgradeName, fuelUp, fuelCost, "+");
				}
			}
			screen3.fuel_Tank = false;
		}
		else if (screen3.magnet_Tank == pressed)
		{
			upgradeName = "MAGNET";
			upgradeInfo1 = tankMngObj.GetUpgradeInfoByID(upgradeName);
			val = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if (upgradeInfo1.max > val)
			{
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= upgradeInfo1.cost[val])
				{
					upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - upgradeInfo1.cost[val]);
					val = val + 1;
					upgradeInfo.SetUpgradeValByKey(upgradeName, val);
					GetUpgradeButton1(upgradeName, magnetUp, magnetCost);
				}
			}
			screen3.magnet_Tank = false;
		}
		else if (screen3.grease_Tank == pressed)
		{
			upgradeName = "GREASE";
			upgradeInfo1 = tankMngObj.GetUpgradeInfoByID(upgradeName);
			val = upgradeInfo.GetUpgradeValByKey(upgradeName);
			if (upgradeInfo1.max > val)
			{
				if (upgradeInfo.GetUpgradeValByKey("GOLD") >= upgradeInfo1.cost[val])
				{
					upgradeInfo.SetUpgradeValByKey("GOLD", upgradeInfo.GetUpgradeValByKey("GOLD") - upgradeInfo1.cost[val]);
					val = val + 1;
					upgradeInfo.SetUpgradeValByKey(upgradeName, val);
					GetUpgradeButton1(upgradeName, greaseUp, greaseCost);
				}
			}
			screen3.grease_Tank = false;
		}
		// Labels are refilled every frame from the tank's base data and current levels; each one
		// is skipped when its TextMesh is unassigned.
		if (nameTank != null)
		{
			nameTank.text = tankMngObj.ip_I18NObj.GetGlobalString(tanki.name);
		}
		if (armor != null)
		{
			armor.text = tanki.maxArmor.ToString();
		}
		if (armorUp != null)
		{
			armorUp.text = "+" + upgradeInfo.GetUpgradeValByKey("ARMOR");
		}
		if (armorCost != null)
		{
			// Cost labels show $ and the next level's price while the level is below max, and show
			// max once the level reaches max, so cost is not indexed at max.
			armorCost.text = upgradeInfo.GetUpgradeValByKey("ARMOR") < tankMngObj.GetUpgradeInfoByID("ARMOR").max ? "$" + tankMngObj.GetUpgradeInfoByID("ARMOR").cost[upgradeInfo.GetUpgradeValByKey("ARMOR")] : "max";
		}
		if (speed != null)
		{
			speed.text = tanki.maxSpeed.ToString();
		}
		if (speedUp != null)
		{
			speedUp.text = "+" + upgradeInfo.GetUpgradeValByKey("ENGINE");
		}
		if (speedCost != null)
		{
			speedCost.text = upgradeInfo.GetUpgradeValByKey("ENGINE") < tankMngObj.GetUpgradeInfoByID("ENGINE").max ? "$" + tankMngObj.GetUpgradeInfoByID("ENGINE").cost[upgradeInfo.GetUpgradeValByKey("ENGINE")] : "max";
		}
		if (reload != null)
		{
			reload.text = tanki.reloadTime.ToString();
		}
		if (reloadUp != null)
		{
			reloadUp.text = "+" + upgradeInfo.GetUpgradeValByKey("RELOAD");
		}
		if (reloadCost != null)
		{
			reloadCost.text = upgradeInfo.GetUpgradeValByKey("RELOAD") < tankMngObj.GetUpgradeInfoByID("RELOAD").max ? "$" + tankMngObj.GetUpgradeInfoByID("RELOAD").cost[upgradeInfo.GetUpgradeValByKey("RELOAD")] : "max";
		}
		if (shellT != null)
		{
			// The shown value grows with the tank's shellType and the SHELL level: shellType 1 at
			// level 2 gives (1 + 2 + 1) * 10 = 40.
			shellT.text = ((tanki.shellType + upgradeInfo.GetUpgradeValByKey("SHELL") + 1) * 10).ToString();
		}
		if (shellTCost != null)
		{
			shellTCost.text = upgradeInfo.GetUpgradeValByKey("SHELL") < tankMngObj.GetUpgradeInfoByID("SHELL").max ? "$" + tankMngObj.GetUpgradeInfoByID("SHELL").cost[upgradeInfo.GetUpgradeValByKey("SHELL")] : "max";
		}
		if (shellC != null)
		{
			shellC.text = tanki.shellCapacity.ToString();
		}
		if (resuply != null)
		{
			resuply.text = tanki.resupplyTime.ToString();
		}
		if (fuel != null)
		{
			fuel.text = tanki.maxFuel.ToString();
		}
		if (fuelUp != null)
		{
			fuelUp.text = "+" + upgradeInfo.GetUpgradeValByKey("FUEL");
		}
		if (fuelCost != null)
		{
			fuelCost.text = upgradeInfo.GetUpgradeValByKey("FUEL") < tankMngObj.GetUpgradeInfoByID("FUEL").max ? "$" + tankMngObj.GetUpgradeInfoByID("FUEL").cost[upgradeInfo.GetUpgradeValByKey("FUEL")] : "max";
		}
		if (goldTank != null)
		{
			goldTank.text = "$" + tanki.gold;
		}
		if (gold != null)
		{
			// Player gold as stored under the GOLD key; goldTank above shows the selected tank's
			// unlock price.
			gold.text = upgradeInfo.GetUpgradeValByKey("GOLD").ToString();
		}
		if (hawkUp != null)
		{
			hawkUp.text = "(" + upgradeInfo.GetUpgradeValByKey("HAWKEYE") + "/10)";
		}
		if (hawkCost != null)
		{
			hawkCost.text = upgradeInfo.GetUpgradeValByKey("HAWKEYE") < tankMngObj.GetUpgradeInfoByID("HAWKEYE").max ? "$" + tankMngObj.GetUpgradeInfoByID("HAWKEYE").cost[upgradeInfo.GetUpgradeValByKey("HAWKEYE")] : "max";
		}
		if (magnetUp != null)
		{
			magnetUp.text = "(" + upgradeInfo.GetUpgradeValByKey("MAGNET") + "/10)";
		}
		if (magnetCost != null)
		{
			magnetCost.text = upgradeInfo.GetUpgradeValByKey("MAGNET") < tankMngObj.GetUpgradeInfoByID("MAGNET").max ? "$" + tankMngObj.GetUpgradeInfoByID("MAGNET").cost[upgradeInfo.GetUpgradeValByKey("MAGNET")] : "max";
		}
		if (greaseUp != null)
		{
			greaseUp.text = "(" + upgradeInfo.GetUpgradeValByKey("GREASE") + "/10)";
		}
		if (greaseCost != null)
		{
			greaseCost.text = upgradeInfo.GetUpgradeValByKey("GREASE") < tankMngObj.GetUpgradeInfoByID("GREASE").max ? "$" + tankMngObj.GetUpgradeInfoByID("GREASE").cost[upgradeInfo.GetUpgradeValByKey("GREASE")] : "max";
		}
	}
	
	/// <summary>
	/// Sets the level label to mark plus the level, and the cost label to the next price or max. It
	/// is called right after a purchase so the labels change in the same frame.
	/// </summary>
	public virtual new void GetUpgradeButton(string upgradeName, TextMesh textUp, TextMesh textCost, string mark)
	{
		UpgradeInfo upgi = null;
		int val = default(int);
		upgi = tankMngObj.GetUpgradeInfoByID(upgradeName);
		val = upgradeInfo.GetUpgradeValByKey(upgradeName);
		textUp.text = mark + val;
		textCost.text = val < upgi.max ? "$" + upgi.cost[val] : "max";
	}
	
	/// <summary>
	/// Works like GetUpgradeButton, but the level label reads (level/10): level 4 shows (4/10).
	/// </summary>
	public virtual new void GetUpgradeButton1(string upgradeName, TextMesh textUp, TextMesh textCost)
	{
		UpgradeInfo upgi = null;
		int val = default(int);
		upgi = tankMngObj.GetUpgradeInfoByID(upgradeName);
		val = upgradeInfo.GetUpgradeValByKey(upgradeName);
		textUp.text = "(" + val + "/10)";
		textCost.text = val < upgi.max ? "$" + upgi.cost[val] : "max";
	}
	
}
