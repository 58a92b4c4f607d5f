// Stand-in for Unity's Standard Assets image effect: a component that only holds its settings (no renderer here).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : MonoBehaviour
	{
		public float intensity;
		public float blurSpread;
		public float blur;
	}
}
