// Stand-ins for the small script runtimes that the scripts import: the Boo runtime's callable,
// UnityScript's Array and helpers, and the cross-platform input manager of the engine's standard
// assets, which reads the stand-in Input's axes.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new();

		public void Push(object value) => items.Add(value);

		public object this[int index] => items[index];

		public int length => items.Count;
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) => ((IEnumerable)collection).GetEnumerator();

		public static void Update(IEnumerator enumerator, object current)
		{
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) => Input.GetAxis(name);
	}
}
