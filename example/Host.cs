// The host's input lines: controller buttons and sticks, keys, frames, collisions, moves, an inspector's set and get, send, and show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>The scripts' static fields as they are when the game is launched.</summary>
	static readonly Dictionary<FieldInfo, object> launch = typeof(NetworkManager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	/// <summary>A fresh start, as when the game is launched: the scripts' static fields back to their
	/// launch values, an empty engine, then the named scene.</summary>
	public static void Boot(string scene)
	{
		foreach (KeyValuePair<FieldInfo, object> field in launch) field.Key.SetValue(null, field.Value);
		Engine.Reset();
		Engine.loadLevel = Scenes.Build;
		Scenes.Build(scene);
	}

	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "press": case "release": OuyaSDK.OuyaInput.SetButton(int.Parse(w[1]) - 1, Ouya("BUTTON_" + w[2]), w[0] == "press"); break;
				case "axis": OuyaSDK.OuyaInput.SetAxis(int.Parse(w[1]) - 1, Ouya("AXIS_" + w[2]), Number(w[3])); break;
				case "key": Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[2] == "down"); break;
				case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
				case "touch": case "part": Engine.Collide(Named(w[1]), Named(w[2]), w[0] == "touch"); break;
				case "move": Named(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
				case "set": Member(w); break;
				case "get": Console.WriteLine(Convert.ToString(Member(w), CultureInfo.InvariantCulture)); break;
				case "send": Named(w[1]).SendMessage(w[2]); break;
				case "show": foreach (GameObject o in Engine.scene.Where(o => o.activeSelf).ToArray()) Console.WriteLine(Describe(o)); break;
				default: Console.WriteLine("unknown line: " + line); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException || e is ArgumentException || e is InvalidCastException)
		{
			Console.WriteLine("bad line: " + line + " (" + e.Message + ")");
		}
	}

	static int Ouya(string name) => (int)Enum.Parse<OuyaSDK.KeyEnum>(name);

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static GameObject Named(string tagOrName) => Engine.Find(tagOrName) ?? throw new ArgumentException("no object " + tagOrName);

	/// <summary>A public field or property of a script or component on the object, as the inspector
	/// shows it; "set" first sets it from the line's value.</summary>
	static object Member(string[] w)
	{
		foreach (Component c in Named(w[1]).GetComponents(typeof(Component)))
		{
			FieldInfo field = c.GetType().GetField(w[2]);
			PropertyInfo property = c.GetType().GetProperty(w[2]);
			if (field == null && property == null) continue;
			if (w[0] == "set")
			{
				object value = Convert.ChangeType(w[3], field?.FieldType ?? property.PropertyType, CultureInfo.InvariantCulture);
				if (field != null) field.SetValue(c, value); else property.SetValue(c, value);
			}
			return field != null ? field.GetValue(c) : property.GetValue(c);
		}
		throw new ArgumentException("no field " + w[2] + " on " + w[1]);
	}

	/// <summary>What the screen would show of an object.</summary>
	public static string Describe(GameObject o)
	{
		string line = o.name + " [" + o.tag + "] pos " + o.transform.position + " scale " + o.transform.localScale;
		if (o.transform.rotation.w < 0.99999f) line += " rot " + o.transform.rotation.eulerAngles;
		if (o.rigidbody) line += " vel " + o.rigidbody.velocity;
		if (o.GetComponent<TextMesh>()) line += " text \"" + o.GetComponent<TextMesh>().text + "\"";
		if (o.renderer && o.renderer.material.color.a < 1) line += " alpha " + o.renderer.material.color.a.ToString("F2", CultureInfo.InvariantCulture);
		if (o.renderer && !o.renderer.enabled) line += " hidden";
		return line;
	}
}
