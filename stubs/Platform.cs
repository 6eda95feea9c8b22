// Stand-in for the game engine's platform services (UnityEngine): input, screen, time, immediate
// GUI, scene loading, saved preferences, resources and the log. The host sets the input of each
// frame and reads back what the GUI drew and which scene was asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new();
		public static readonly Dictionary<string, float> axes = new();
		public static readonly bool[] buttonsDown = new bool[3];
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) => keys.Contains(key);

		/// <summary>True in the frame that the button went down.</summary>
		public static bool GetMouseButtonDown(int button) => buttonsDown[button];

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Time
	{
		public static float time, deltaTime = 0.1f;
	}

	/// <summary>Immediate GUI, origin top left. Each item drawn this frame is recorded for the host.</summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new();

		/// <summary>Where the player clicks in this frame, if anywhere.</summary>
		public static Vector3? click;

		public static bool Button(Rect position, string text)
		{
			drawn.Add($"[{text}] at {position}");
			return click is Vector3 c && position.Contains(c);
		}

		public static void Label(Rect position, string text) => drawn.Add(text);

		public static void Label(Rect position, Texture image) => drawn.Add($"(image) at {position}");

		public static string TextArea(Rect position, string text, int maxLength)
		{
			drawn.Add(text);
			return text;
		}
	}

	public static class Application
	{
		/// <summary>The scene asked for in this frame; the host loads it after the frame.</summary>
		public static string requested;

		public static void LoadLevel(string name) => requested = name;
	}

	/// <summary>Saved values, kept for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new();

		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : string.Empty;

		public static void SetString(string key, string value) => values[key] = value;

		public static void DeleteAll() => values.Clear();
	}

	/// <summary>Files under Resources/ beside the program: text as a TextAsset, anything else as a sound.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			var file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			if (file == null)
				return null;
			return file.EndsWith(".txt") ? new TextAsset { text = File.ReadAllText(file) } : new AudioClip();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log: " + message);
	}
}
