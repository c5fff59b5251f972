/*
 * Moves a hit label along a random three-point curve with iTween. Waypoint objects are created
 * under WayPointHolder, and after one second the label and its waypoints are destroyed.
 */
using UnityEngine;

public class HitLabelAnimator : MonoBehaviour
{
	public Transform WayPointHolder;

	private Transform[] transformArray;

	float currentPathPercent;
	
	private Vector3[] waypointArray = new Vector3[3];
	
	private float totalAnimationTime = 1.0f;
	private float percentsPerSecond = 1.0f;
	
	void Start()
	{
		waypointArray = new[]{new Vector3(UnityEngine.Random.Range(-0.2f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 0),
		new Vector3(UnityEngine.Random.Range(0.2f, 0.3f), UnityEngine.Random.Range(0.2f, 0.3f), 0), new Vector3(UnityEngine.Random.Range(0.35f, 0.55f), UnityEngine.Random.Range(-0.65f, -0.85f), 0)};



		transformArray = new Transform[waypointArray.Length];
		for(int i=0;i<waypointArray.Length;i++)
		{
			waypointArray[i].x += transform.position.x;

		}

		//Create WayPoint Objects
		for (int i=0;i<waypointArray.Length;i++)
		{
			GameObject waypoint = new GameObject("waypoint"+i);
			waypoint.transform.position = waypointArray[i];
			transformArray[i] = waypoint.transform;
			// Parenting the waypoints under WayPointHolder keeps them out of the label's own
			// hierarchy, so RemoveLabel has to destroy them one by one.
			waypoint.transform.parent = WayPointHolder;
		}
		
		Invoke("RemoveLabel", totalAnimationTime);

	}
	private void RemoveLabel()
	{
		//Remove WayPoints
		for (int i=0;i<transformArray.Length;i++)
		{
			Destroy(transformArray[i].gameObject);
		}

		Destroy(this.gameObject);
	}

	void Update()
	{	
		// At 1.0 per second, the path percent reaches its end at about the time RemoveLabel fires
		// at 1 s.
		currentPathPercent += percentsPerSecond * Time.deltaTime;
		iTween.PutOnPath(this.gameObject, transformArray, currentPathPercent);
	}
}
