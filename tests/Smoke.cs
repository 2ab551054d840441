using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Smoke
{
	[Fact]
	public void MenuLoads()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load("MainMenu");
		Engine.Step();
		Assert.Contains("LVL 1", Player.Screen());
	}
}
