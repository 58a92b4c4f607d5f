using UnityEngine;

/// <summary>
/// Болт в руке: while it is the active weapon, a single fire with bolts left throws one forward.
/// </summary>
public class ThrowBolt : MonoBehaviour {

	public int bolts;
	public GameObject boltPrefab;
	public float force = 500;

	void Update(){
		if (InputManager.fireSingle && bolts > 0) {
			GameObject bolt = Instantiate(boltPrefab, transform.position + transform.forward, transform.rotation);
			bolt.GetComponent<Rigidbody>().AddForce(transform.forward * force);
			bolts--;
		}
	}

	public void Save(){
		PlayerPrefs.SetInt("Bolts", bolts);
	}

	public void Load(){
		if (PlayerPrefs.HasKey("Bolts"))
			bolts = PlayerPrefs.GetInt("Bolts");
	}
}
