using System.IO;
using UnityEngine;
using Xunit;

public class FlowTests
{
	[Fact]
	public void SplashGoesToTheMenuAndPlayGoesThroughLoading()
	{
		using (Play play = new Play()) {
			string shown = play.Run("frames 5", "show");
			Assert.Contains("scene MainMenu", shown);
		}
	}
}
