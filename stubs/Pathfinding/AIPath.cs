// Stand-in for the pathfinding package's AIPath and Seeker (no registry serves it). There is no path search:
// the path is the straight line to the target.
using UnityEngine;

public class AIPath : MonoBehaviour
{
	public Transform target;
	public bool canMove = true;
	public float speed = 3;
	public float turningSpeed = 5;
	public float endReachedDistance = 0.2f;

	protected Transform tr;
	protected CharacterController controller;
	protected NavmeshController navController;
	protected Vector3 targetDirection;
	Transform reached;

	protected virtual void Start()
	{
		tr = transform;
		controller = GetComponent<CharacterController>();
	}

	public Vector3 GetFeetPosition() => tr.position;

	// The straight line to the target at speed; zero within endReachedDistance, where OnTargetReached runs once
	// for each arrival.
	protected Vector3 CalculateVelocity(Vector3 currentPosition)
	{
		if (target == null) return Vector3.zero;
		Vector3 dir = target.position - currentPosition;
		dir.y = 0;
		targetDirection = dir;
		if (dir.magnitude <= endReachedDistance)
		{
			if (reached != target) { reached = target; OnTargetReached(); }
			return Vector3.zero;
		}
		reached = null;
		return dir.normalized * speed;
	}

	protected void RotateTowards(Vector3 dir)
	{
		if (dir == Vector3.zero) return;
		tr.rotation = Quaternion.Slerp(tr.rotation, Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z)), turningSpeed * Time.deltaTime);
	}

	public virtual void OnTargetReached() { }
}

/// <summary>Always null here: nothing makes one.</summary>
public class NavmeshController : Component { }

public class Seeker : MonoBehaviour { }
