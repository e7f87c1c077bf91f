using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : Play
{
	[Fact]
	public void ResumingFromPauseSendsTheGroundOnToItsAngle()
	{
		StartMatch(1);
		Lines("frames 100", "press 1 Y", "frames 1", "release 1 Y", "frames 150");
		Assert.True(GM.paused);
		float paused = GroundAngle;
		Lines("press 1 A", "frames 1", "release 1 A", "frames 60");
		Assert.False(GM.paused);
		Assert.DoesNotContain(Engine.log, l => l.Contains("has no receiver"));
		Assert.NotEqual(paused, GroundAngle, 2);
	}
}
