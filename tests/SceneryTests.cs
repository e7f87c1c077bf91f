/*
 * Checks scenery and helper behaviour in the Game and Test scenes. Leaves fall near their emitter,
 * drift and are removed later. Blur objects spin, and layer 6 ignores collisions with itself.
 * Ragdolls are cleared one at a time down to two. A severed head stays kinematic until it is
 * pushed. The camera finds all four fighters and eases to the play view.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : Play
{
	[Fact]
	public void LeavesDropNearTheEmitterDriftSpinAndGoAfterThirtySeconds()
	{
		Boot("Game");
		Lines("frames 2");
		GameObject first = Obj("leaf(Clone)");
		Quaternion spin = first.transform.rotation;
		Lines("frames 300");
		GameObject[] leaves = Engine.scene.Where(o => o.name == "leaf(Clone)").ToArray();
		Assert.True(leaves.Length >= 2);
		foreach (GameObject leaf in leaves)
		{
			Vector3 offset = leaf.transform.position - Pos("LeafEmitter");
			// Every leaf must sit within 20 units of the emitter on each axis and drift at -2 on
			// each axis.
			Assert.True(new[] { offset.x, offset.y, offset.z }.All(d => d >= -20 && d <= 20));
			Assert.Equal(new Vector3(-2, -2, -2), leaf.rigidbody.velocity);
		}
		Assert.NotEqual(spin, first.transform.rotation);
		Lines("frames 1500");
		// 1500 frames later the first leaf has been destroyed, so its reference converts to false.
		Assert.False(first);
	}

	[Fact]
	public void BlurObjectsSpinAndLayerSixIgnoresItself()
	{
		Boot("Game");
		Lines("frames 1");
		Assert.Equal(15, Obj("p1Blur").transform.rotation.eulerAngles.x, 0.01f);
		Assert.True(Physics.GetIgnoreLayerCollision(6, 6));
	}

	[Fact]
	public void ClearRagdollsRemovesOneGravityBodyASecondDownToTheMaximum()
	{
		Boot("Test");
		// Four Player-tagged bodies exist at frame 60 and three at frame 61. By frame 181 only
		// Ragdoll3 and Ragdoll4 are left, so the earlier ones go first.
		Lines("frames 60");
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Player").Length);
		Lines("frames 1");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Player").Length);
		Lines("frames 120");
		Assert.Equal(new[] { "Ragdoll3", "Ragdoll4" }, GameObject.FindGameObjectsWithTag("Player").Select(o => o.name));
	}

	[Fact]
	public void DecapitatedHeadStaysKinematicForItsDelayThenGetsForceAndTorque()
	{
		Boot("Test");
		Lines("frames 15");
		Rigidbody head = Obj("Head").rigidbody;
		// The head stays kinematic with no force through frame 15. At frame 16 it gets an upward
		// force of at most 200 and a torque between -1 and 1 on each axis.
		Assert.True(head.isKinematic);
		Assert.Equal(Vector3.zero, head.addedForce);
		Lines("frames 1");
		Assert.False(head.isKinematic);
		Assert.True(head.addedForce.y > 0 && head.addedForce.y <= 200);
		Assert.True(new[] { head.addedTorque.x, head.addedTorque.y, head.addedTorque.z }.All(t => t >= -1 && t <= 1));
	}

	[Fact]
	public void CameraFindsTheFightersAndEasesToThePlayCamera()
	{
		Boot("Game");
		Lines("frames 2");
		CameraScript view = Obj("Main Camera").GetComponent<CameraScript>();
		// Before any match the camera has no fighters and its MoveCamera World is the ground.
		Assert.Null(view.player1);
		Assert.Equal(Obj("ground"), Obj("Main Camera").GetComponent<MoveCamera>().World);
		StartMatch(1);
		view = Obj("Main Camera").GetComponent<CameraScript>();
		Assert.Equal(new[] { Obj("player1"), Obj("player2"), Obj("player3"), Obj("player4") }, new[] { view.player1, view.player2, view.player3, view.player4 });
		Assert.True(Vector3.Distance(Pos("PlayCam"), Pos("Main Camera")) < 0.01f);
		Assert.Equal(Obj("PlayCam").transform.rotation.x, Obj("Main Camera").transform.rotation.x, 0.001f);
		// Two ZoomOut calls leave offsetZ at -2.
		view.ZoomOut();
		view.ZoomOut();
		Assert.Equal(-2, view.offsetZ);
	}
}
