using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads scenes through the host, as the player does, with no saved values.</summary>
public static class Scenes
{
	public static void Load(string scene)
	{
		PlayerPrefs.DeleteAll();
		Input.keys.Clear();
		Input.axes.Clear();
		Host.Load(scene);
		Host.Run(1);
	}

	public static T Find<T>() where T : Component =>
		Engine.objects.Select(o => (T)o.GetComponent(typeof(T))).First(c => c != null);
}
