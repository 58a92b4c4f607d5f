// Stand-in for Locomotion from Unity's animation samples: it sets the Animator floats "Speed" and "Direction", damped.
using UnityEngine;

public class Locomotion
{
	readonly Animator animator;
	public float speedDampTime = 0.1f, directionDampTime = 0.25f;

	public Locomotion(Animator anim) { animator = anim; }

	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed, speedDampTime, Time.deltaTime);
		animator.SetFloat("Direction", direction, directionDampTime, Time.deltaTime);
	}
}
