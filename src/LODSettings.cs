/*
 * Every frame, also in edit mode, points the static array that the LOD scripts read at the
 * inspector's distances.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LODSettings : MonoBehaviour {

	public float[] levelOfDetailDistances = new float[2] { 5.5f, 10.0f };
	public static float[] lodDistances = new float[2] { 5.5f, 10.0f };

	void Update(){
		
		lodDistances = levelOfDetailDistances;

	}

}
