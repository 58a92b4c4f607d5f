using UnityEngine;

/// <summary>
/// Оружие стрелка: while the player is in range and in sight it shoots every fireRate seconds, and an
/// empty clip reloads for reloadTime.
/// </summary>
public class EnemyWeapon : MonoBehaviour {

	public float range = 20;
	public float damage = 10;
	public float fireRate = 0.5f;
	public float reloadTime = 2;
	public int clipSize = 30;
	public int currentAmmo = 30;
	public bool isShooting;
	public bool reload;

	private Transform player;
	private float nextShot;

	void Start(){
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void Update(){
		isShooting = false;
		if (reload || Vector3.Distance(transform.position, player.position) > range)
			return;

		RaycastHit hit;
		if (!Physics.Linecast(transform.position, player.position, out hit) || hit.collider.tag != "Player")
			return;

		isShooting = true;
		if (Time.time >= nextShot) {
			nextShot = Time.time + fireRate;
			player.SendMessageUpwards("ApplyDamage", new object[]{damage, transform.position}, SendMessageOptions.DontRequireReceiver);
			currentAmmo--;
			if (currentAmmo <= 0) {
				reload = true;
				Invoke("Reload", reloadTime);
			}
		}
	}

	void Reload(){
		currentAmmo = clipSize;
		reload = false;
	}
}
