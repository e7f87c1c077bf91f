// Stand-in for the Ouya controller SDK (OuyaSDK): what each of four controllers holds, set by the
// host, read with Ouya's (Android's) button and axis numbers.
using System.Collections.Generic;

namespace OuyaSDK
{
	public enum KeyEnum
	{
		AXIS_LS_X = 0, AXIS_LS_Y = 1, AXIS_RS_X = 11, AXIS_RS_Y = 14,
		BUTTON_O = 96, BUTTON_A = 97, BUTTON_U = 99, BUTTON_Y = 100, BUTTON_L1 = 102, BUTTON_R1 = 103
	}

	public static class OuyaController
	{
		public const int BUTTON_O = (int)KeyEnum.BUTTON_O, BUTTON_A = (int)KeyEnum.BUTTON_A, BUTTON_U = (int)KeyEnum.BUTTON_U, BUTTON_Y = (int)KeyEnum.BUTTON_Y;
		public const int AXIS_LS_X = (int)KeyEnum.AXIS_LS_X, AXIS_LS_Y = (int)KeyEnum.AXIS_LS_Y;
	}

	public static class OuyaInput
	{
		static readonly HashSet<(int, int)> held = new HashSet<(int, int)>();
		static readonly Dictionary<(int, int), float> axes = new Dictionary<(int, int), float>();

		public static bool GetButton(int player, int button) => held.Contains((player, button));
		public static bool GetButton(int player, KeyEnum button) => GetButton(player, (int)button);
		public static float GetAxisRaw(int player, int axis) => axes.TryGetValue((player, axis), out float value) ? value : 0;

		/// <summary>The host: controller player (0-3) holds or lets go of a button.</summary>
		public static void SetButton(int player, int button, bool down)
		{
			if (down) held.Add((player, button)); else held.Remove((player, button));
		}

		/// <summary>The host: a stick axis of controller player (0-3), from -1 to 1.</summary>
		public static void SetAxis(int player, int axis, float value) { axes[(player, axis)] = value; }

		internal static void Clear() { held.Clear(); axes.Clear(); }
	}
}
