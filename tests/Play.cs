// Drives the example's scenes with its input lines, as a player would, and reads what the screen shows.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected static void Boot(string scene)
	{
		Host.Boot(scene);
		Engine.output = null;
	}

	protected static void Lines(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	protected static GameObject Obj(string tagOrName) => Engine.Find(tagOrName);
	protected static Vector3 Pos(string tagOrName) => Obj(tagOrName).transform.position;
	protected static Vector3 Scale(string tagOrName) => Obj(tagOrName).transform.localScale;
	protected static bool Lit(string name) => Obj(name).renderer.enabled;
	protected static string Text(string name) => Obj(name).GetComponent<TextMesh>().text;
	protected static int Count(string name) => Engine.scene.Count(o => o.name == name);
	protected static string[] Errors => Engine.log.Where(l => l.StartsWith("Error:")).ToArray();
	protected static NetworkManager GM => Obj("GameManager").GetComponent<NetworkManager>();
	protected static PlayerScript Fighter(int n) => Obj("player" + n).GetComponent<PlayerScript>();
	protected static float GroundAngle => Obj("ground").transform.rotation.eulerAngles.z;

	/// <summary>From the menu: the humans press O, player 1 presses A, and the countdown runs out.</summary>
	protected static void StartMatch(int humans, bool tournament = false)
	{
		Boot("Game");
		Lines("frames 2");
		if (tournament) Lines("axis 1 LS_Y 1", "frames 1", "axis 1 LS_Y 0", "frames 1");
		for (int n = 1; n <= humans; n++) Lines("press " + n + " O");
		Lines("frames 1");
		for (int n = 1; n <= humans; n++) Lines("release " + n + " O");
		Lines("press 1 A", "frames 1", "release 1 A", "frames 215");
	}

	/// <summary>The hitter rolls into the victim, and the victim drops into the death box.</summary>
	protected static void KnockOut(int victim, int hitter)
	{
		Lines("press " + hitter + " U", "frames 1", "release " + hitter + " U");
		Lines("touch player" + victim + " player" + hitter, "touch player" + victim + " DeathBox", "frames 1");
	}
}
