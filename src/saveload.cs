/*
 * Persists the player's state in PlayerPrefs. Awake fills any missing references by search,
 * restores saved state through Loading, and writes a first save once. Save hands off to the
 * health, inventory and weapon components and the weather receiver, then stores the position. F5
 * fades and reloads scene 2, whose Awake then restores that save, and F12 saves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveLoad : MonoBehaviour 
{
	public PlayerHealth pHealth;
	public Transform player;
	public WeaponManager weaponManager;
	public Inventory inventory;
	public GameObject weather;

	void Awake()
	{
		if (!pHealth) 
		{
			pHealth = FindObjectOfType<PlayerHealth> ();
		}
		if (!player) 
		{
				// If no object is tagged Player, reading .transform throws here.
				player = GameObject.FindGameObjectWithTag("Player").transform;
		}

		if (!weaponManager) 
		{
			weaponManager = FindObjectOfType<WeaponManager> ();
		}

		if(!inventory)
		{
			inventory = FindObjectOfType<Inventory> ();
		}

		// Restoring runs before the first-time save, so that first save records the scene's
		// starting state as the baseline.
		Loading();

		// The marker key makes this run only once, until the prefs are deleted.
		if (!PlayerPrefs.HasKey ("SaveManagerSaved")) 
		{
			PlayerPrefs.SetInt ("SaveManagerSaved",1);
			Save ();
		}
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.F5)) 
		{
			Load ();
		}
		if (Input.GetKeyUp (KeyCode.F12)) 
		{
			Save ();
		}
	}


	public void Loading()
	{
		FadeInOut.FadeIn (Color.black, 0.5f);
		pHealth.Load ();
		inventory.Load ();
		weaponManager.Load();
		// Reaches receivers on the weather object or its ancestors, with no error if none exist.
		weather.SendMessageUpwards ("LoadWeather",SendMessageOptions.DontRequireReceiver);

		// Only the X key is checked, because SaveVector3 always writes X, Y and Z together.
		if (PlayerPrefs.HasKey("PlayerPositionX")) 
		{
			player.position = LoadVector3 ("PlayerPosition");
		}
	}
	void LoadingScene()
	{
		SceneManager.LoadScene(2);
	}

	public void Load()
	{
		if (!IsInvoking ("LoadingScene")) 
		{
			FadeInOut.FadeOut (Color.black, 0.5f);
			Invoke ("LoadingScene", 1f);
		}
	}

	public void Save()
	{
		pHealth.Save ();
		inventory.Save();
		weaponManager.Save ();
		weather.SendMessageUpwards("SaveWeather",SendMessageOptions.DontRequireReceiver);
		SaveVector3 (player.position, "PlayerPosition");
	}

	void ClearStats()
	{
		// Also removes SaveManagerSaved, so the next Awake writes a fresh baseline save.
		PlayerPrefs.DeleteAll ();
	}

	void SaveVector3(Vector3 vector, string key)
	{
		// Example: key "PlayerPosition" is stored as PlayerPositionX, PlayerPositionY and
		// PlayerPositionZ.
		PlayerPrefs.SetFloat (key + "X", vector.x);
		PlayerPrefs.SetFloat (key + "Y", vector.y);
		PlayerPrefs.SetFloat (key + "Z", vector.z);
	}

	Vector3 LoadVector3(string key )
	{
		// Missing keys read as 0.
		return new Vector3 (PlayerPrefs.GetFloat (key+"X"), PlayerPrefs.GetFloat (key+"Y"), PlayerPrefs.GetFloat (key+"Z"));	
	}
}
