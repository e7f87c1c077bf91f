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
			Assert.True(Vector3.Distance(leaf.transform.position, Pos("LeafEmitter")) < 20 * 1.75f);
			Assert.Equal(new Vector3(-2, -2, -2), leaf.rigidbody.velocity);
		}
		Assert.NotEqual(spin, first.transform.rotation);
		Lines("frames 1500");
		Assert.False(first);
	}
}
