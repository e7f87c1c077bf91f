using UnityEngine;
using Xunit;

public class IntroAndMenuTests : Play
{
	[Fact]
	public void IntroFadesInMovesTheCameraFadesOutAndLoadsTheGame()
	{
		Boot("Intro");
		Lines("frames 40");
		Assert.True(Obj("BlackScreen").renderer.material.color.a <= 0);
		Lines("frames 85");
		Assert.Equal(-6, Pos("Main Camera").z, 3);
		Lines("frames 40");
		Assert.True(Obj("BlackScreen").renderer.material.color.a > 0.9f);
		Assert.Null(Obj("GameManager"));
		Lines("frames 20");
		Assert.NotNull(Obj("GameManager"));
	}

	[Fact]
	public void MenuSelectionMovesOnePerPushAndLightsTheSelectedButton()
	{
		Boot("Game");
		Lines("frames 1", "axis 1 LS_Y 1", "frames 5");
		Assert.True(Lit("TournamentBtn_on"));
		Assert.False(Lit("VersusBtn_on"));
		Lines("axis 1 LS_Y 0", "frames 1", "key DownArrow down", "frames 5", "key DownArrow up", "frames 1");
		Assert.True(Lit("HowToPlayBtn_on"));
		Assert.False(Lit("TournamentBtn_on"));
		Lines("key UpArrow down", "frames 1", "key UpArrow up", "frames 1");
		Assert.True(Lit("TournamentBtn_on"));
	}
}
