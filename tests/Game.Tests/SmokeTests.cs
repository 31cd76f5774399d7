using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void MenuLoads()
	{
		Host.LoadScene(0);
		Frames(30);
		Assert.NotNull(GameObject.Find("MenuStore(Clone)"));
	}
}
