/*
 * Checks fighter behaviour by booting a scene or starting a match, feeding input lines and frame
 * counts, then reading positions, facings, velocities and flags. Computer-driven fighters must
 * close on another fighter and roll once near it. Human fighters must turn, walk, roll, dodge and
 * sprint from stick and button input. A rolling fighter's touch must knock the other away with one
 * sound and one effect. Every test begins by booting a scene, directly or through StartMatch,
 * before it reads any object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FighterTests : Play
{
	[Fact]
	public void NpcDummyChasesAnotherFighterAndRollsNearIt()
	{
		Boot("Test");
		// By frame 190 the dummy has chosen its own target, so the test reads that target instead
		// of naming one.
		Lines("frames 190");
		DummyScript npc = Obj("Dummy2").GetComponent<DummyScript>();
		GameObject target = npc.targetPlayer;
		Assert.NotNull(target);
		Assert.NotEqual("player2", target.tag);
		float before = Vector3.Distance(npc.transform.position, target.transform.position);
		Lines("frames 5");
		Vector3 toTarget = target.transform.position - npc.transform.position;
		Assert.True(Vector3.Distance(npc.transform.position, target.transform.position) < before);
		// This is the dot product of forward and the direction to the target. With a unit forward
		// it exceeds 0.9 times the distance only when the angle between them is under about 26
		// degrees (the arccos of 0.9).
		Assert.True(npc.transform.forward.x * toTarget.x + npc.transform.forward.y * toTarget.y + npc.transform.forward.z * toTarget.z > 0.9f * toTarget.magnitude);
		// The loop polls one frame at a time and stops at the frame the roll begins, so the
		// distance check below measures where rolling started. It gives up after 120 frames.
		for (int i = 0; i < 120 && !npc.rolling; i++) Lines("frames 1");
		Assert.True(npc.rolling);
		Assert.True(Vector3.Distance(npc.transform.position, target.transform.position) < 5);
	}

	[Fact]
	public void HumanFighterTurnsWalksRollsDodgesAndSprints()
	{
		StartMatch(1);
		// Starting the match must not log an error raised in PlayerScript.Update.
		Assert.DoesNotContain(Errors, e => e.Contains("PlayerScript.Update"));
		Vector3 start = Pos("player1");
		// A 0.4 stick tilt must leave the fighter exactly where it was, so small stick values
		// produce no movement.
		Lines("axis 1 LS_X 0.4", "frames 5");
		Assert.Equal(start, Pos("player1"));
		// A full push to the right must turn the fighter to face +x (yaw 90) and carry it more
		// than 2 units in 10 frames.
		Lines("axis 1 LS_X 1", "frames 10", "axis 1 LS_X 0");
		Assert.Equal(90, Obj("player1").transform.rotation.eulerAngles.y, 0.01f);
		Assert.True(Pos("player1").x > start.x + 2);
		Lines("press 1 U", "frames 1", "release 1 U", "frames 10");
		Assert.True(Fighter(1).rolling);
		// While the roll lasts, the fighter's blur object must be mostly opaque.
		Assert.True(Obj("p1Blur").renderer.material.color.a > 0.5f);
		Lines("frames 25");
		Assert.False(Fighter(1).rolling);
		// A right-stick flick is a dodge. It sets velocity to 10 along x and plays the woosh sound
		// once.
		Lines("axis 1 RS_X 1", "frames 1", "axis 1 RS_X 0");
		Assert.Equal(new Vector3(10, 0, 0), Obj("player1").rigidbody.velocity);
		Assert.Equal(1, Fighter(1).woosh.timesPlayed);
		// A second dodge 31 frames after the first is ignored, because the velocity stays +10.
		// After 60 more frames, a left dodge does take effect.
		Lines("frames 30", "axis 1 RS_X -1", "frames 1", "axis 1 RS_X 0");
		Assert.Equal(new Vector3(10, 0, 0), Obj("player1").rigidbody.velocity);
		Lines("frames 60", "axis 1 RS_X -1", "frames 1", "axis 1 RS_X 0");
		Assert.Equal(new Vector3(-10, 0, 0), Obj("player1").rigidbody.velocity);
		// Holding L1 raises walkSpeed to 0.33 and sets speedAnimTime to 5. Releasing it brings
		// walkSpeed back down to 0.32.
		Lines("press 1 L1", "frames 30");
		Assert.Equal(0.33, Fighter(1).walkSpeed, 3);
		Assert.Equal(5, Fighter(1).speedAnimTime);
		Lines("release 1 L1", "frames 30");
		Assert.Equal(0.32, Fighter(1).walkSpeed, 3);
	}

	[Fact]
	public void ComputerFighterChasesAnotherRollsNearItAndRetargetsWhenItIsFar()
	{
		StartMatch(1);
		// With only controller 1 readied, fighter 2 is computer-driven.
		PlayerScript npc = Fighter(2);
		GameObject target = npc.targetPlayer;
		Assert.NotNull(target);
		Assert.NotEqual("player2", target.tag);
		float before = Vector3.Distance(npc.transform.position, target.transform.position);
		Lines("frames 3");
		Assert.True(Vector3.Distance(npc.transform.position, target.transform.position) < before);
		for (int i = 0; i < 120 && !npc.rolling; i++) Lines("frames 1");
		Assert.True(npc.rolling);
		// The extra 0.3 lets this check pass slightly past the 5-unit limit used in the dummy
		// test.
		Assert.True(Vector3.Distance(npc.transform.position, target.transform.position) < 5 + 0.3f);
		// Moving the target 100 away along z must make the fighter drop it within 30 frames.
		Lines("move " + target.tag + " 0 0 100", "frames 30");
		Assert.NotEqual(target, npc.targetPlayer);
		// With every other fighter over 20 away, it picks once and then chases that one.
		Lines("move player2 0 2 28", "frames 2");
		// The fighter must then keep this newly chosen target for 10 frames and get closer to it.
		target = npc.targetPlayer;
		before = Vector3.Distance(npc.transform.position, target.transform.position);
		Lines("frames 10");
		Assert.Equal(target, npc.targetPlayer);
		Assert.True(Vector3.Distance(npc.transform.position, target.transform.position) < before);
	}

	[Fact]
	public void RollingFighterKnocksAnotherBackWithOneEffectPerContact()
	{
		StartMatch(4);
		Lines("part player2 player1", "frames 31", "press 1 U", "frames 1", "release 1 U", "touch player2 player1");
		// Away from player1 on x and z: its roll carried it forward (+z) past player2.
		Assert.Equal(new Vector3(10, 10, -10), Obj("player2").rigidbody.velocity);
		// One contact plays the punch sound once and records the roller's tag as lastHit.
		Assert.Equal(1, Fighter(2).punch.timesPlayed);
		Assert.Equal("player1", Fighter(2).lastHit);
		string[] effects = { "pow(Clone)", "wham(Clone)", "kaBlam(Clone)" };
		// Single throws if none or several of the three effect names exist, so this also checks
		// that the contact spawned exactly one effect.
		GameObject effect = Engine.scene.Single(o => effects.Contains(o.name));
		// A repeat touch while the effect is still alive must not add a second effect.
		Lines("touch player2 player1", "frames 24");
		Assert.Equal(1, Engine.scene.Count(o => effects.Contains(o.name)));
		Assert.True(effect.transform.localScale.x >= 1.5f);
		Lines("frames 40");
		// By now the effect has been destroyed, so the reference converts to false.
		Assert.False(effect);
	}

	[Fact]
	public void KeyboardDummyWalksTurnsAndRollsIntoAnother()
	{
		Boot("Test");
		// Holding L for 15 frames turns the dummy to face +x.
		Lines("frames 5", "key L down", "frames 15", "key L up", "frames 1");
		Assert.Equal(90, Obj("Dummy1").transform.rotation.eulerAngles.y, 0.01f);
		Vector3 start = Pos("Dummy1");
		Lines("key I down", "frames 10", "key I up");
		Assert.Equal(start.x + 3, Pos("Dummy1").x, 0.01f);
		Lines("key Space down", "frames 1", "key Space up");
		Assert.True(Obj("Dummy1").GetComponent<DummyScript>().rolling);
		Assert.DoesNotContain(Errors, e => e.Contains("DummyScript.Update"));
		Lines("touch Dummy2 Dummy1");
		// The rolling dummy's touch sends Dummy2 off at (7, 9, 7).
		Assert.Equal(new Vector3(7, 9, 7), Obj("Dummy2").rigidbody.velocity);
	}

	[Fact]
	public void TestFighterActsOnItsInputFieldsAndARollingFighterKnocksItBack()
	{
		Boot("Test");
		Lines("frames 3");
		PlayerTestScript tester = Obj("TestFighter").GetComponent<PlayerTestScript>();
		Vector3 start = Pos("TestFighter");
		// PlayerTestScript acts on these public fields rather than controller input, so the test
		// drives it by setting them.
		tester.h = 1;
		Lines("frames 10");
		Assert.Equal(90, Obj("TestFighter").transform.rotation.eulerAngles.y, 0.01f);
		Assert.True(Pos("TestFighter").x > start.x + 1);
		tester.h = 0;
		tester.pressed_U = true;
		Lines("frames 1");
		// pressed_U is cleared after one frame so the roll is requested only once.
		tester.pressed_U = false;
		Assert.True(tester.rolling);
		// Holding L1 and h2 for 60 frames must produce exactly one dodge (one woosh) and lift
		// walkSpeed to 0.33.
		tester.pressed_L1 = true;
		tester.h2 = 1;
		Lines("frames 60");
		Assert.Equal(new Vector3(10, 0, 0), Obj("TestFighter").rigidbody.velocity);
		Assert.Equal(1, tester.woosh.timesPlayed);
		Assert.Equal(0.33, tester.walkSpeed, 2);
		// Setting rolling directly makes the coming touch count as a roll hit, with no input
		// needed for that fighter.
		Obj("Fighter").GetComponent<PlayerScript>().rolling = true;
		Lines("touch TestFighter Fighter");
		// Away from the fighter, which it walked past on x.
		Assert.True(Pos("TestFighter").x > Pos("Fighter").x);
		Assert.Equal(new Vector3(10, 10, 10), Obj("TestFighter").rigidbody.velocity);
	}
}
