/*
 * Sways a held object each LateUpdate from InputManager's movement and look. Strafing tilts it
 * around Z, and looking tilts it around X and Z and shifts it from its starting local position.
 * All three changes are eased, and inverse flips the direction of each.
 */
using UnityEngine;

public class RotationDelay : MonoBehaviour 
{
	Vector3 def;//начальное положение
	Vector3 final;//конечное положение
	Quaternion target,tiltGunTarget;



	public bool inverse;
	public float smoothGun = 2;
	public float tiltAngle = 15;
	public float amount = 0.02f;

	public float maxAmount = 0.03f;
	public float smooth = 3;
	public float smoothRotation = 2;

	private float factorX, factorY;
	private float tiltGun,  tiltAroundZ, tiltAroundX;

	public bool useRotation = true;
	public bool usePosition = true;

    void Start()
    {
		// The rest position is captured once, and offsets are always applied relative to it.
		def = gameObject.transform.localPosition;
    }



	void LateUpdate()
	{	
		if (inverse) {
			// Example: a full strafe (movement.x 1) with tiltAngle 15 gives a target of 15 degrees
			// around Z.
			tiltGun = (-InputManager.movement.x * tiltAngle);
		}
		else {
			tiltGun = (InputManager.movement.x * tiltAngle);
		}


		if (useRotation) 
		{
			tiltGunTarget = Quaternion.Euler (0, 0, tiltGun);
			transform.localRotation = Quaternion.Slerp (transform.localRotation, tiltGunTarget, Time.deltaTime * smoothGun);

			if (inverse) {
				tiltAroundZ = (-InputManager.look.x * Settings.sensetivity) * tiltAngle;
				tiltAroundX = (-InputManager.look.y * Settings.sensetivity) * tiltAngle;
			}
			else {
				tiltAroundZ = (InputManager.look.x * Settings.sensetivity) * tiltAngle;
				tiltAroundX = (InputManager.look.y * Settings.sensetivity) * tiltAngle;
			}




			target = Quaternion.Euler (tiltAroundX, 0, tiltAroundZ);
			// This Slerp starts from the result of the strafe Slerp above. Both targets pull on
			// the same rotation every frame, so neither is fully reached while both are nonzero.
			transform.localRotation = Quaternion.Slerp (transform.localRotation, target, Time.deltaTime * smoothRotation);
		}

		if (usePosition) 
		{
			if (inverse) {
				// Example: look.x 1, sensitivity 1 and amount 0.02 give 0.02. look.x 2 gives 0.04,
				// which is clamped to maxAmount 0.03.
				factorX = Mathf.Clamp (InputManager.look.x * Settings.sensetivity * amount, -maxAmount, maxAmount);
				factorY = Mathf.Clamp (InputManager.look.y * Settings.sensetivity * amount, -maxAmount, maxAmount);
			}
			else {
				// Without inverse, the offset is negated, so the object shifts opposite to the
				// look direction.
				factorX = -Mathf.Clamp (InputManager.look.x * Settings.sensetivity * amount, -maxAmount, maxAmount);
				factorY = -Mathf.Clamp (InputManager.look.y * Settings.sensetivity * amount, -maxAmount, maxAmount);
			}

			final = new Vector3 (def.x + factorX, def.y + factorY, def.z);
			// Each frame closes a deltaTime×smooth share of the gap: at 60 fps with smooth 3, that
			// is 5%.
			transform.localPosition = Vector3.Lerp (transform.localPosition, final, Time.deltaTime * smooth);
		}

	}
}
