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
}
