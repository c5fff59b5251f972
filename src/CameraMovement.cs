/*
 * Moves this object endlessly along a seven-point iTween path around its starting position. Start
 * turns the waypoints into empty GameObjects because PutOnPath takes transforms. Update advances
 * the completion fraction and places the object on the path.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    private Vector3[] waypointArray;
    private Transform[] transformArray;
    private float currentPathCompletion = 0;
    private float percentCompletePerSecond = 0.1f;

    public float xShift = 2;
    public float yShift = 0.5f;
    public float zShift = 0.5f;

    // Use this for initialization
    void Start()
    {
        // The path starts at the start point, passes it again at the middle and ends there, so
        // wrapping from 1 back to 0 causes no jump. The first loop swings right, going up then
        // down, and the second swings left the same way.
        waypointArray = new Vector3[7] {
            transform.position,
            new Vector3(transform.position.x + xShift, transform.position.y + yShift, transform.position.z + zShift),
            new Vector3(transform.position.x + xShift, transform.position.y - yShift, transform.position.z + zShift),
            transform.position,
            new Vector3(transform.position.x - xShift, transform.position.y + yShift, transform.position.z + zShift),
            new Vector3(transform.position.x - xShift, transform.position.y - yShift, transform.position.z + zShift),
            transform.position
        };

        transformArray = new Transform[waypointArray.Length];
        for (int i = 0; i < waypointArray.Length; i++)
        {
            GameObject obj = new GameObject("camera waypoint" + i.ToString());
            obj.transform.position = waypointArray[i];

            transformArray[i] = obj.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // At 0.1 per second one full lap takes 10 seconds.
        currentPathCompletion += percentCompletePerSecond * Time.deltaTime;
        if (currentPathCompletion >= 1)
        {
            // Resetting to 0 instead of subtracting 1 drops any overshoot past the end, so the lap
            // restarts exactly at the first waypoint.
            currentPathCompletion = 0;
        }
        iTween.PutOnPath(gameObject, transformArray, currentPathCompletion);
    }
}
