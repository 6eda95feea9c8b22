// The host: stands in for the engine's player. It builds each scene's objects where the scripts
// look for them (the engine's scene files are not written), reads one step a line from standard
// input, runs frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	static readonly string[] emptyScenes = { "AutoDDemo", "BypassGuideDemo", "WaypointGuideDemo" };

	/// <summary>The objects whose active state the screen shows: panels and buttons.</summary>
	static readonly List<GameObject> panels = new();

	public static string scene;

	public static void Main()
	{
		Load("Menu");
		Run(1);
		Console.WriteLine(Show());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Step(line);
			Console.WriteLine(Show());
		}
	}

	/// <summary>Destroys every object and builds the named scene; its scripts start in the next frame.</summary>
	public static void Load(string name)
	{
		Engine.Clear();
		panels.Clear();
		scene = name;
		if (emptyScenes.Contains(name))
			return;
		Add<TK_Manager>("TankKitManager");
		var camera = Add<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		var ground = Add<BoxCollider>("Ground");
		ground.size = new Vector3(1000, 1, 1000);
		ground.transform.position = new Vector3(0, -0.5f, 0);
		switch (name)
		{
			case "Menu":
				Add<TKD_MenuCtl>(name);
				break;
			case "SimpleDemo":
				Add<TKD_SimpleDemoCtl>(name);
				break;
			case "Tutorial_1":
				Add<TKD_Tutorial_1>(name);
				break;
			case "Setting":
				var setting = Controller<TKD_SettingCtl>();
				setting.garage = 1;
				setting.screen3 = Add<Screen3>("Screen3");
				break;
			case "ManualDDemo":
				var manual = Controller<TKD_ManualDCtl>();
				panels.Clear();
				camera.transform.parent = manual.cameraPiv.transform;
				camera.transform.localPosition = new Vector3(0, 8, -16);
				camera.transform.localRotation = Quaternion.Euler(30, 0, 0);
				Prefab(manual.itemPrefab).gold = 50;
				manual.aim = new Texture2D();
				manual.control = Add<Control>("Control");
				panels.Add(manual.control.healingButt = new GameObject("healingButt"));
				new GameObject("player spawn");
				for (int i = 0; i < 3; i++)
				{
					var point = Add<RandomMove>("Respawn" + i);
					point.gameObject.tag = "Respawn";
					point.transform.position = new Vector3(40 * i - 40, 0, 60);
					point.transform.rotation = Quaternion.Euler(0, 180, 0);
				}
				break;
			case "NavMeshDemo":
				var navMesh = Controller<TKD_NavMeshDemo>();
				panels.Clear();
				Prefab(navMesh.itemPrefab);
				new GameObject("Cube");
				break;
		}
	}

	static T Add<T>(string name) where T : Component => (T)new GameObject(name).AddComponent(typeof(T));

	/// <summary>The scene's controller, with an object for each of its text meshes and panels.</summary>
	static T Controller<T>() where T : MonoBehaviour
	{
		var controller = Add<T>(typeof(T).Name);
		foreach (var field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(TextMesh))
				field.SetValue(controller, Add<TextMesh>(field.Name));
			else if (field.FieldType == typeof(GameObject))
			{
				var panel = new GameObject(field.Name);
				panels.Add(panel);
				field.SetValue(controller, panel);
			}
		}
		return controller;
	}

	/// <summary>Makes the object a prefab holding an item: out of the scene, to be cloned.</summary>
	static TK_ItemCtl Prefab(GameObject item)
	{
		Engine.objects.Remove(item);
		return (TK_ItemCtl)item.AddComponent(typeof(TK_ItemCtl));
	}

	/// <summary>Runs frames; a scene that a frame asks for is loaded after it and runs its first frame.</summary>
	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Step();
			var next = Application.requested;
			Application.requested = null;
			if (next != null)
			{
				Load(next);
				Run(1);
			}
		}
	}

	/// <summary>Applies one step of input and runs its frames: one, or the number that "frames" gives.</summary>
	public static void Step(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		int frames = 1;
		switch (words[0])
		{
			case "keys":
				Input.keys.Clear();
				foreach (var key in words.Skip(1))
					Input.keys.Add(Enum.Parse<KeyCode>(key, true));
				break;
			case "axis":
				Input.axes[string.Join(" ", words[1..^1])] = Number(words[^1]);
				break;
			case "click":
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				Input.buttonsDown[words.Length > 3 && words[3] == "right" ? 1 : 0] = true;
				break;
			case "gui":
				GUI.click = new Vector3(Number(words[1]), Number(words[2]), 0);
				break;
			case "set":
				var type = typeof(TK_Manager).Assembly.GetType(words[1]) ?? typeof(Camera).Assembly.GetType("UnityEngine." + words[1]);
				var component = Engine.objects.Select(o => o.GetComponent(type)).First(c => c != null);
				var field = type.GetField(words[2]);
				field.SetValue(component, Convert.ChangeType(words[3], field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "load":
				Load(words[1]);
				break;
			case "frames":
				frames = int.Parse(words[1]);
				break;
			default:
				Console.WriteLine("steps: keys KEY.. | axis NAME VALUE | click X Y [right] | gui X Y | set TYPE FIELD VALUE | load SCENE | frames N");
				return;
		}
		Run(frames);
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>What the screen shows: the scene, the GUI items drawn, texts, panels and tanks.</summary>
	public static string Show()
	{
		var screen = new StringBuilder($"== {scene} at {Time.time:F1}s");
		if (emptyScenes.Contains(scene))
			screen.Append(" (empty: no script of this program belongs to this scene)");
		foreach (var item in GUI.drawn)
			screen.Append("\ngui ").Append(item);
		foreach (var o in Engine.objects)
		{
			var text = (TextMesh)o.GetComponent(typeof(TextMesh));
			var tank = (TK_TankCtl)o.GetComponent(typeof(TK_TankCtl));
			var ring = (LineRenderer)o.GetComponent(typeof(LineRenderer));
			if (tank)
				screen.Append($"\ntank {tank.tankID} {o.name} team {tank.teamID} at {o.transform.position} facing {o.transform.eulerAngles.y:F0} turret {tank.turretAngle:F0} gun {tank.gunAngle:F0} armor {tank.currentArmor}/{tank.maxArmor} \"{text.text}\"");
			else if (text)
				screen.Append($"\ntext {o.name}: {text.text}");
			if (ring && ring.positions.Length > 18)
				screen.Append($"\nhawkeye ring of {ring.positions.Length} points, radius {Vector3.Distance(ring.positions[0], ring.positions[18]) / 2:F1}");
		}
		if (panels.Count > 0)
			screen.Append("\npanels ").Append(string.Join(" ", panels.Select(p => p.name + (p.activeSelf ? ":on" : ":off"))));
		if (scene == "ManualDDemo")
			screen.Append($"\nquitW {Control.quitW} quitL {Control.quitL}");
		return screen.ToString();
	}
}
