/*
 * Clicks each menu button by its position and checks which scene the host was asked to load.
 */
using Xunit;

public class MenuTests
{
	[Fact]
	public void EachButtonLoadsItsScene()
	{
		string[] scenes = { "SimpleDemo", "AutoDDemo", "ManualDDemo", "Setting", "BypassGuideDemo", "WaypointGuideDemo", "NavMeshDemo" };
		for (int i = 0; i < scenes.Length; i++)
		{
			Scenes.Load("Menu");
			// The buttons sit 60 pixels apart from y 175 at x 512, half the 1024 screen width; for
			// i = 6 the click is at 535.
			Host.Step($"gui 512 {175 + 60 * i}");
			Assert.Equal(scenes[i], Host.scene);
		}
	}
}
