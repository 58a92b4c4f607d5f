using UnityEngine;

/// <summary>
/// Здоровье и параметры игрока. Save and Load keep them in PlayerPrefs; Load keeps the inspector
/// values when nothing has been saved.
/// </summary>
public class PlayerHealth : MonoBehaviour {

	public float health = 100;
	public float hungry = 600, foodTime = 600;
	public float water = 600, waterTime = 600;
	public float radiation;
	public bool hideFromBlowout;
	public GameObject diedScreen; //неактивный дочерний объект с DiedScreen

	/// <summary>
	/// Receives {float damage, Vector3 from}. At 0 health or below the died screen is shown.
	/// </summary>
	public void ApplyDamage(object[] param){
		health -= (float)param[0];
		if (health <= 0 && !diedScreen.activeSelf) {
			diedScreen.SetActive(true);
		}
	}

	public void Save(){
		PlayerPrefs.SetFloat("PlayerHealth", health);
		PlayerPrefs.SetFloat("PlayerHungry", hungry);
		PlayerPrefs.SetFloat("PlayerWater", water);
		PlayerPrefs.SetFloat("PlayerRadiation", radiation);
	}

	public void Load(){
		if (PlayerPrefs.HasKey("PlayerHealth")) {
			health = PlayerPrefs.GetFloat("PlayerHealth");
			hungry = PlayerPrefs.GetFloat("PlayerHungry");
			water = PlayerPrefs.GetFloat("PlayerWater");
			radiation = PlayerPrefs.GetFloat("PlayerRadiation");
		}
	}
}
