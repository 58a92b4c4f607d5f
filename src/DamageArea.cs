using UnityEngine;

public class DamageArea : MonoBehaviour {

	bool stay; //находится в триггере?
	float saveTime; //сохраненное время
	GameObject target; //целевой GameObject

	void Update () {

		// While the player stays inside, 10 damage is applied about every 0.5 s.
		if (stay && saveTime > 0.5f) {

			target.gameObject.SendMessageUpwards("ApplyDamage", new object[]{10f,transform.position}, SendMessageOptions.DontRequireReceiver); //наносим урон

			saveTime = 0f;

		}
		// The timer also runs outside the zone, so entering after a pause hits on the next frame.
		saveTime += Time.deltaTime;
	}

	void OnTriggerEnter(Collider other){

		if (other.tag == "Player") {
			
			stay = true; //игрок находится в зоне триггера
			target = other.gameObject;

		}

	}

	void OnTriggerExit(Collider other){

		if (other.tag == "Player") {
			
			stay = false; //игрока нет в зоне триггера
			target = null;
			
		}
	}
}
