/*
 * Tracks whether the player is visible, using a trigger sphere as the sight range. While the
 * player stays in the trigger, the flag is cleared and then set again each physics step only if
 * the player is within the view cone and a ray reaches the player first. Leaving the trigger
 * clears it. Also measures navmesh path length to a point.
 */
using UnityEngine;

public class EnemySight : MonoBehaviour
{
	public bool playerInSight;
	public Vector3 personalLastSighting;
	
	
	private NavMeshAgent nav;
	private SphereCollider col;
	private Animator anim;

	private GameObject player;
	private Animator playerAnim;
	private Vector3 previousSighting;

	public float fieldOfViewAngle = 110f;
	
	void Awake ()
	{
		// Setting up the references.
		nav = GetComponent<NavMeshAgent>();
		col = GetComponent<SphereCollider>();
		anim = GetComponent <Animator> ();

		player =GameObject.FindGameObjectWithTag("Player");
	}
	
	
	void Update ()
	{}

	void OnTriggerStay (Collider other)
	{
	
		if(other.gameObject == player)
		{
			playerInSight = false;
			Vector3 direction = other.transform.position - transform.position;
			float angle = Vector3.Angle(direction, transform.forward);
			// The angle is split evenly to each side: with 110 the player must be within 55
			// degrees of forward.
			if(angle < fieldOfViewAngle * 0.5f)
			{
				RaycastHit hit;
				// The ray starts one local up unit above the pivot and reaches only as far as the
				// sphere radius; any collider hit before the player leaves the flag false.
				if(Physics.Raycast(transform.position + transform.up, direction.normalized, out hit, col.radius))
				{
					if(hit.collider.gameObject == player)
					{
						playerInSight = true;
					}
				}
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(other.gameObject == player){
			playerInSight = false;
		}
	}


	/// <summary>
	/// Sums straight segments from the current position through each path corner to the target; if
	/// the agent is disabled the path has no corners and the result is the straight-line distance.
	/// </summary>
	float CalculatePathLength (Vector3 targetPosition)
	{
		NavMeshPath path = new NavMeshPath();

		if (nav.enabled)
			nav.CalculatePath(targetPosition, path);

		
		Vector3[] allWayPoints = new Vector3[path.corners.Length + 2];

		
		allWayPoints[0] = transform.position;
		allWayPoints[allWayPoints.Length - 1] = targetPosition;

		
		for(int i = 0; i < path.corners.Length; i++)
		{
			allWayPoints[i + 1] = path.corners[i];
		}

		
		float pathLength = 0;

		
		for(int i = 0; i < allWayPoints.Length - 1; i++)
		{
			pathLength += Vector3.Distance(allWayPoints[i], allWayPoints[i + 1]);
		}

		return pathLength;
	}
}
