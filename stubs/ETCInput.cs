// Stand-in for Easy Touch Controls' input class, which cannot be had here: GetAxis returns the value
// that the host set for that axis with SetAxis, as the on-screen joystick would.
using System.Collections.Generic;

public static class ETCInput {

	internal static Dictionary<string, float> axes = new Dictionary<string, float> ();

	public static float GetAxis (string axisName) {
		return axes.GetValueOrDefault (axisName);
	}

	public static void SetAxis (string axisName, float value) {
		axes[axisName] = value;
	}
}
