using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Explore()
	{
		using (Play play = new Play()) {
			string s = play.Run("frames 5", "show", "frames 30", "show", "click buttConfig", "frames 30", "show", "click buttSound", "frames 2", "show", "click buttInfo", "frames 30", "show", "click buttBack", "frames 30", "show", "click buttRank", "frames 30", "show", "click buttBack", "frames 30", "click buttPlay", "frames 30", "show");
			File.WriteAllText("/tmp/tmenu-explore.txt", s);
		}
	}
}
