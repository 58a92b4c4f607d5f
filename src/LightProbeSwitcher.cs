/*
 * Every frame, also in edit mode, sets this object's mesh or skinned mesh renderer to blend light
 * probes while the player's PlayerHealth reports hideFromBlowout, and turns probes off otherwise.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightProbeSwitcher : MonoBehaviour {

	private MeshRenderer renderer;
	private SkinnedMeshRenderer sRenderer;
	private PlayerHealth playerHealth;

	// Use this for initialization
	void Awake () {
		if (gameObject.GetComponent<MeshRenderer> ())
			renderer = gameObject.GetComponent<MeshRenderer> ();
		if (gameObject.GetComponent<SkinnedMeshRenderer> ())
			sRenderer = gameObject.GetComponent<SkinnedMeshRenderer> ();

		// The object tagged Player is looked up once, in Awake, and it must carry a PlayerHealth.
		playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
	}
	
	// Update is called once per frame
	void Update () {
		if (playerHealth.hideFromBlowout) {
			if (renderer)
				renderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.BlendProbes;
			if (sRenderer)
				sRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.BlendProbes;
		} else {
			if (renderer)
				renderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
			if (sRenderer)
				sRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
		}

	}
}
