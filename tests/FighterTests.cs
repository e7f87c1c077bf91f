using UnityEngine;
using Xunit;

public class FighterTests : Play
{
	[Fact]
	public void NpcDummyChasesAnotherFighterAndRollsNearIt()
	{
		Boot("Test");
		Lines("frames 190");
		DummyScript npc = Obj("Dummy2").GetComponent<DummyScript>();
		GameObject target = npc.targetPlayer;
		Assert.NotNull(target);
		Assert.NotEqual("player2", target.tag);
		float before = Vector3.Distance(npc.transform.position, target.transform.position);
		Lines("frames 5");
		Vector3 toTarget = target.transform.position - npc.transform.position;
		Assert.True(Vector3.Distance(npc.transform.position, target.transform.position) < before);
		Assert.True(npc.transform.forward.x * toTarget.x + npc.transform.forward.y * toTarget.y + npc.transform.forward.z * toTarget.z > 0.9f * toTarget.magnitude);
		for (int i = 0; i < 120 && !npc.rolling; i++) Lines("frames 1");
		Assert.True(npc.rolling);
		Assert.True(Vector3.Distance(npc.transform.position, target.transform.position) < 5);
	}
}
