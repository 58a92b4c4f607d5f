using UnityEngine;

/// <summary>
/// Тряска: PlayShake moves the local position about its rest for the duration, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour {

	private Vector3 restPosition;
	private float shakeTime, shakeSpeed, shakeMagnitude;
	private bool shaking;

	public void PlayShake(float duration, float speed, float magnitude){
		if (!shaking)
			restPosition = transform.localPosition;
		shaking = true;
		shakeTime = duration;
		shakeSpeed = speed;
		shakeMagnitude = magnitude;
	}

	void Update(){
		if (!shaking)
			return;
		shakeTime -= Time.deltaTime;
		if (shakeTime <= 0) {
			transform.localPosition = restPosition;
			shaking = false;
			return;
		}
		Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shakeMagnitude;
		transform.localPosition = Vector3.Lerp(transform.localPosition, restPosition + offset, shakeSpeed);
	}
}
