/*
 * Checks starting a match from the menu and its countdown, tournament scoreboards, pausing,
 * resuming and quitting, and the ground's growing swing. Each test reaches a match either with
 * explicit O and A presses or through StartMatch, then steps frames and reads the game manager's
 * flags, the fighters and the ground's z angle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : Play
{
	[Fact]
	public void VersusStartSpawnsFourFightersAndCountsDown()
	{
		Boot("Game");
		// Controllers 1 and 3 ready up on the same frame, and the S key then starts the match.
		Lines("frames 1", "press 1 O", "press 3 O", "frames 1", "release 1 O", "release 3 O", "key S down", "frames 1", "key S up");
		Assert.True(NetworkManager.inGame);
		Assert.True(Obj("ground").GetComponent<RotateGround>().started);
		// The four fighter slots always get the knight, tree, mummy and astro in that order.
		Assert.Equal(new[] { "child_knight(Clone)", "child_tree(Clone)", "child_mummy(Clone)", "child_astro(Clone)" },
			new[] { 1, 2, 3, 4 }.Select(n => Obj("player" + n).name));
		// Players 1 and 3 readied: slot 3 is controller 3's, slots 2 and 4 are computer fighters.
		Assert.Equal(new[] { false, true, false, true }, new[] { 1, 2, 3, 4 }.Select(n => Fighter(n).npc));
		// The countdown images follow each other: 3 by frame 30, 2 by frame 90 (when the clock
		// reads 2), 1 by frame 150, and GO only after frame 209. Fighters switch on with GO.
		Assert.Equal(1, GM.timePlayed);
		Lines("frames 30");
		Assert.NotNull(Obj("3(Clone)"));
		Lines("frames 60");
		Assert.NotNull(Obj("2(Clone)"));
		Assert.Equal(2, GM.timePlayed);
		Lines("frames 60");
		Assert.NotNull(Obj("1(Clone)"));
		Lines("frames 59");
		Assert.Null(Obj("GO(Clone)"));
		Assert.False(Fighter(1).on);
		Lines("frames 2");
		Assert.NotNull(Obj("GO(Clone)"));
		Assert.True(GM.started);
		Assert.True(Fighter(1).on);
	}

	[Fact]
	public void TournamentStartTurnsOnScoringAndShowsTheScoreBoards()
	{
		// In tournament mode the scoreboards are shown at a scale of 0.05.
		StartMatch(1, tournament: true);
		Assert.True(GM.tournamentMode);
		Assert.True(GM.started);
		Assert.Equal(new Vector3(0.05f, 0.05f, 0.05f), Scale("p1Score"));
		Assert.Equal(new Vector3(0.05f, 0.05f, 0.05f), Scale("p4Score"));
	}

	[Fact]
	public void PauseHoldsTheMatchAndOQuitsToTheMenu()
	{
		Boot("Game");
		Lines("frames 1", "press 1 O", "frames 1", "release 1 O", "press 1 A", "frames 1", "release 1 A", "frames 30");
		// A Y press during the countdown does not pause the game.
		Lines("press 1 Y", "frames 1", "release 1 Y");
		Assert.False(GM.paused);
		Lines("frames 200", "press 1 Y", "frames 1", "release 1 Y", "frames 150");
		Assert.True(GM.paused);
		Assert.Equal(new Vector3(1, 1, 1), Scale("returnText"));
		float angle = GroundAngle;
		// While paused, a moved fighter is held in place and the ground keeps its angle.
		Vector3 held = Pos("player1");
		Lines("move player1 0 5 0", "frames 30");
		Assert.Equal(held, Pos("player1"));
		Assert.Equal(angle, GroundAngle);
		// O from the pause screen quits to the menu and resets the fighter count, the clock and
		// the return text.
		Lines("press 1 O", "frames 1", "release 1 O", "frames 60");
		Assert.False(NetworkManager.inGame);
		Assert.Null(Obj("player1"));
		Assert.Equal(0, NetworkManager.playerAmount);
		Assert.Equal(0, GM.timePlayed);
		Assert.Equal(Vector3.zero, Scale("returnText"));
		Assert.Equal(Pos("MenuCam"), Pos("Main Camera"));
	}

	[Fact]
	public void ResumingFromPauseSendsTheGroundOnToItsAngle()
	{
		StartMatch(1);
		Lines("frames 100", "press 1 Y", "frames 1", "release 1 Y", "frames 150");
		Assert.True(GM.paused);
		float paused = GroundAngle;
		Lines("press 1 A", "frames 1", "release 1 A", "frames 60");
		Assert.False(GM.paused);
		// Resuming must not log any message that found no receiver.
		Assert.DoesNotContain(Engine.log, l => l.Contains("has no receiver"));
		// After resuming, the ground goes on moving away from its paused angle.
		Assert.NotEqual(paused, GroundAngle, 2);
	}

	[Fact]
	public void GroundSwingsEvery116FramesGrowingUpTo19Degrees()
	{
		Boot("Game");
		Lines("frames 1", "press 1 O", "frames 1", "release 1 O", "press 1 A", "frames 1", "release 1 A", "frames 114");
		// Each swing's angle is 1.2 times the last with its sign flipped: 2, then -2.4, then 2.88,
		// one swing every 116 frames.
		Assert.Equal(2, RotateGround.newAngle, 3);
		Lines("frames 1");
		Assert.Equal(-2.4, RotateGround.newAngle, 3);
		Lines("frames 116");
		Assert.Equal(2.88, RotateGround.newAngle, 3);
		Lines("frames 116");
		float swingStart = GroundAngle;
		// The target angle is brought into the 0 to 360 range so it can be compared with
		// eulerAngles.
		float target = (float)(RotateGround.targetAngle + 360) % 360;
		Lines("frames 60");
		float middle = GroundAngle;
		Lines("frames 55");
		Assert.Equal(target, GroundAngle, 0.05f);
		// Halfway through, the angle is clear of both ends, so the swing eases across frames
		// rather than jumping.
		Assert.True(System.Math.Abs(middle - swingStart) > 0.1f && System.Math.Abs(middle - target) > 0.1f);
		Lines("frames " + 116 * 11);
		// Eleven more swings of growth would pass 19 (2 × 1.2^13 is about 21.4), so the magnitude
		// stops at 19.
		Assert.Equal(19, System.Math.Abs(RotateGround.newAngle), 3);
		// Quitting from pause resets the swing to 2 and the ground to level.
		Lines("frames 10", "press 1 Y", "frames 1", "release 1 Y", "frames 150", "press 1 O", "frames 1", "release 1 O");
		Assert.Equal(2, RotateGround.newAngle, 3);
		Assert.Equal(0, GroundAngle, 0.05f);
	}
}
