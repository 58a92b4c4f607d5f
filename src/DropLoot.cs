/*
 * On Start, spawns four prefabs, each picked at random from obj, at this position.
 */
using UnityEngine;

public class DropLoot : MonoBehaviour {
	public GameObject[] obj;
	void Start () {
		int rand = Random.Range (0,4);
		for(int i=0;i<4;i++){
				Instantiate (obj [Random.Range(0,obj.Length)], transform.position, Quaternion.identity);
		}

	}
}
