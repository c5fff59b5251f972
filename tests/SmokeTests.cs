using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void NewGameStartsOnLevelOne()
	{
		StartAndSkipIntro();
		Assert.Equal(1, State.CurrentLevel);
		Do("click UI/Tap Area");
		Run(1);
		Assert.Equal(1, State.TapsMade);
	}
}
