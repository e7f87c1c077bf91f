/*
 * Checks knock-outs by having one fighter roll into another and then dropping the victim into the
 * death box. In versus the victim is parked at x 1000 and marked dead, and the hitter gets a
 * rising, fading +1 marker without scoring. In tournament the hitter scores and the victim
 * respawns at its own spawn point. The tests also cover the death banner, the winner screen and
 * the two choices offered after the game.
 */
using UnityEngine;
using Xunit;

public class KnockOutTests : Play
{
	[Fact]
	public void VersusKnockOutPutsTheFighterOutAndMarksTheHitter()
	{
		StartMatch(4);
		KnockOut(2, 1);
		Assert.Equal(1000, Pos("player2").x);
		Assert.True(Fighter(2).dead);
		// A versus knock-out reduces the fighter count from 4 to 3 and gives the hitter no score.
		Assert.Equal(3, NetworkManager.playerAmount);
		Assert.Equal(0, GM.player1Score);
		float markerStart = Pos("+1(Clone)").y;
		// The marker starts 2 above the hitter, rises 2 more over 60 frames while fading to zero
		// alpha, and is gone 30 frames after that.
		Assert.Equal(Pos("player1").y + 2, markerStart, 0.01f);
		Lines("frames 60");
		Assert.Equal(markerStart + 2, Pos("+1(Clone)").y, 0.01f);
		Assert.True(Obj("+1(Clone)").renderer.material.color.a <= 0);
		Lines("frames 30");
		Assert.Null(Obj("+1(Clone)"));
		// A fighter that drops in with nobody's hit on it is out too, and nobody scores.
		Lines("touch player3 DeathBox", "frames 1");
		Assert.True(Fighter(3).dead);
		Assert.Equal(1000, Pos("player3").x);
	}

	[Fact]
	public void TournamentKnockOutScoresAndRespawnsAtTheFightersOwnSpawnPoint()
	{
		StartMatch(4, tournament: true);
		KnockOut(3, 1);
		Assert.Equal(1, GM.player1Score);
		Assert.Equal("1", Text("p1ScoreText"));
		// In tournament the victim is parked far off at (1000, 1000, 1000) but is not marked dead.
		Assert.Equal(new Vector3(1000, 1000, 1000), Pos("player3"));
		Assert.False(Fighter(3).dead);
		Lines("frames 96");
		// After 96 frames the victim is back at its own spawn point with three bursts around it,
		// and the one found sits 1 above that point.
		Assert.Equal(Pos("p3Spawn"), Pos("player3"));
		Assert.Equal(3, Count("spawnBurst(Clone)"));
		Assert.Equal(Pos("p3Spawn").y + 1, Pos("spawnBurst(Clone)").y);
	}

	[Fact]
	public void VersusKnockOutShowsTheDeathBannerForTwoSeconds()
	{
		StartMatch(4);
		KnockOut(2, 1);
		Lines("frames 30");
		Assert.Equal("player2 3 players remaining", Text("DeathText"));
		// Over 150 frames the banner climbs from 0.45 to 3 above the camera.
		Assert.Equal(Pos("Main Camera").y + 0.45f, Pos("DeathText").y, 0.1f);
		Lines("frames 150");
		Assert.Equal(Pos("Main Camera").y + 3, Pos("DeathText").y, 0.1f);
	}

	/// <summary>
	/// Player 4 knocks out the other three fighters, which leaves a single survivor.
	/// </summary>
	static void VersusGameOver()
	{
		StartMatch(4);
		KnockOut(1, 4);
		KnockOut(2, 4);
		KnockOut(3, 4);
		Lines("frames 120");
	}

	[Fact]
	public void VersusWinnerIsTheSurvivorAndTheGameIsOver()
	{
		VersusGameOver();
		// Player 4's picture (astro) is shown, the others are hidden, and both O and A prompts
		// appear.
		Assert.Equal(new Vector3(1, 1, 1), Scale("astroPic"));
		Assert.Equal(Vector3.zero, Scale("knightPic"));
		Assert.Equal(new Vector3(1, 1, 1), Scale("pressO"));
		Assert.Equal(new Vector3(1, 1, 1), Scale("pressA"));
		Assert.True(NetworkManager.GameOver);
		// Once the game is over, the play clock stops, so 120 more frames leave timePlayed
		// unchanged.
		double time = GM.timePlayed;
		Lines("frames 120");
		Assert.Equal(time, GM.timePlayed);
	}

	[Fact]
	public void TournamentWinnerIsTheFirstToWinScore()
	{
		StartMatch(4, tournament: true);
		// Three knock-outs bring player 3 to a score of 3, which wins. DeathText records player 3
		// as lastGuy.
		KnockOut(1, 3);
		KnockOut(2, 3);
		KnockOut(4, 3);
		Lines("frames 120");
		Assert.Equal(3, GM.player3Score);
		Assert.Equal(new Vector3(1, 1, 1), Scale("mummyPic"));
		Assert.Equal(Obj("player3"), Obj("DeathText").GetComponent<DeathTextScript>().lastGuy);
		Assert.Equal(Vector3.zero, Scale("knightPic"));
		Assert.True(NetworkManager.GameOver);
	}

	[Fact]
	public void AfterTheGameORestartsTheMatch()
	{
		VersusGameOver();
		// O restarts the match. The countdown shows its 3, all four fighters are back, player 1 is
		// at its spawn, and the menu hint and tip text are cleared.
		Lines("press 1 O", "frames 1", "release 1 O", "frames 40");
		Assert.False(NetworkManager.GameOver);
		Assert.Equal(1, Count("3(Clone)"));
		// The clock starts over: it counts its first second at once.
		Assert.Equal(1, GM.timePlayed);
		Assert.Equal(4, NetworkManager.playerAmount);
		Assert.False(Fighter(1).dead);
		Assert.Equal(Pos("p1Spawn"), Pos("player1"));
		Assert.Null(Obj("MenuHint"));
		Assert.Equal("", Text("TipText"));
	}

	[Fact]
	public void AfterTheGameAReturnsToTheMenu()
	{
		VersusGameOver();
		// A leaves the match, removes the fighters and returns the camera to the menu.
		Lines("press 1 A", "frames 1", "release 1 A", "frames 60");
		Assert.False(NetworkManager.inGame);
		Assert.Null(Obj("player1"));
		Assert.Equal(Pos("MenuCam"), Pos("Main Camera"));
	}
}
