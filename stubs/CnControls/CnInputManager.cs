// Stand-in for CnControls (an on-screen controls package): CnInputManager hands its calls on to Input.
using UnityEngine;

namespace CnControls
{
	public static class CnInputManager
	{
		public static float GetAxis(string axisName) => Input.GetAxis(axisName);
		public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
		public static bool GetButtonUp(string buttonName) => Input.GetButtonUp(buttonName);
	}
}
