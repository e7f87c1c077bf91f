/*
 * Checks the intro and the main menu by feeding keys and controller input, then reading renderer
 * alphas, lit buttons, camera positions, texts and scales. The intro must fade in, move the
 * camera, fade out and then load the game. The menu walks a selection clamped between 0 (Versus)
 * and 2 (How To Play), one step per push. Its How To Play and versus setup screens move the camera
 * there and back and track which controllers are ready.
 */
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
		// GameManager is absent at the end of the fade and appears 20 frames later, once the game
		// has loaded.
		Assert.Null(Obj("GameManager"));
		Lines("frames 20");
		Assert.NotNull(Obj("GameManager"));
	}

	[Fact]
	public void MenuSelectionMovesOnePerPushAndLightsTheSelectedButton()
	{
		Boot("Game");
		// Holding the stick up for 5 frames moves the selection just one step, from Versus to
		// Tournament.
		Lines("frames 1", "axis 1 LS_Y 1", "frames 5");
		Assert.True(Lit("TournamentBtn_on"));
		Assert.False(Lit("VersusBtn_on"));
		Lines("axis 1 LS_Y 0", "frames 1", "key DownArrow down", "frames 5", "key DownArrow up", "frames 1");
		Assert.True(Lit("HowToPlayBtn_on"));
		Assert.False(Lit("TournamentBtn_on"));
		Lines("key UpArrow down", "frames 1", "key UpArrow up", "frames 1");
		Assert.True(Lit("TournamentBtn_on"));
	}

	[Fact]
	public void SelectionClampsAtBothEnds()
	{
		Boot("Game");
		// Up from Versus leaves the selection at 0.
		Lines("frames 1", "key UpArrow down", "frames 1", "key UpArrow up", "frames 1");
		Assert.Equal(0, GM.selected);
		Assert.True(Lit("VersusBtn_on"));
		// Four pushes from 0 stop at 2, the last button.
		for (int i = 0; i < 4; i++) Lines("axis 1 LS_Y 1", "frames 1", "axis 1 LS_Y 0", "frames 1");
		Assert.Equal(2, GM.selected);
		Assert.True(Lit("HowToPlayBtn_on"));
	}

	[Fact]
	public void HowToPlayEasesTheCameraThereAndYReturnsIt()
	{
		Boot("Game");
		Lines("frames 1", "key DownArrow down", "frames 1", "key DownArrow up", "frames 1");
		Lines("key DownArrow down", "frames 1", "key DownArrow up", "frames 1");
		// Two Down presses reach How To Play, and Space opens it.
		Lines("key Space down", "frames 1", "key Space up", "frames 40");
		Assert.Equal(Pos("HTPcam").x, Pos("Main Camera").x, 0.01f);
		Lines("press 1 Y", "frames 1", "release 1 Y", "frames 60");
		Assert.Equal(Pos("MenuCam"), Pos("Main Camera"));
	}

	[Fact]
	public void SetupReadiesAndUnreadiesEachControllerAndYGoesBack()
	{
		Boot("Game");
		// Holding O for 10 frames on Versus opens setup, readies controller 1, shows Ready! and
		// shrinks its prompt to zero.
		Lines("frames 1", "press 1 O", "frames 10", "release 1 O", "frames 40");
		Assert.True(NetworkManager.versusSetup);
		Assert.Equal(Pos("VersusSetupCam").x, Pos("Main Camera").x, 0.01f);
		Assert.Equal(1, NetworkManager.playersToSpawn);
		Assert.Equal("Ready!", Text("pressOp1"));
		Assert.Equal(Vector3.zero, Scale("Op1"));
		Lines("press 2 O", "frames 20");
		// While controller 2 readies, treeHolder's scale is moving. It settles back to (0.3, 0.5,
		// 0.5) within 60 frames.
		Assert.NotEqual(new Vector3(0.3f, 0.5f, 0.5f), Scale("treeHolder"));
		Lines("release 2 O", "frames 60");
		Assert.Equal(new Vector3(0.3f, 0.5f, 0.5f), Scale("treeHolder"));
		Assert.Equal(2, NetworkManager.playersToSpawn);
		// Y unreadies only that controller, restoring its text and its 0.09 prompt scale.
		Lines("press 2 Y", "frames 1", "release 2 Y", "frames 1");
		Assert.Equal("Press O", Text("pressOp2"));
		Assert.Equal(new Vector3(0.09f, 0.09f, 0.09f), Scale("Op2"));
		Assert.True(NetworkManager.versusSetup);
		// The first Y from controller 1 only unreadies it. The second Y leaves setup and resets
		// the spawn count to 0.
		Lines("press 1 Y", "frames 3", "release 1 Y", "frames 1");
		Assert.Equal("Press O", Text("pressOp1"));
		Assert.True(NetworkManager.versusSetup);
		Lines("press 1 Y", "frames 1", "release 1 Y", "frames 60");
		Assert.False(NetworkManager.versusSetup);
		Assert.Equal(0, NetworkManager.playersToSpawn);
		Assert.Equal(Pos("MenuCam"), Pos("Main Camera"));
	}
}
