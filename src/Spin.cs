/*
 * Turns its object every frame about one local axis at spinSpeed degrees per second, reversed when
 * backwards is set.
 */
using UnityEngine;

public class Spin : MonoBehaviour {

    public enum DIRECTION
    {
        X, Y, Z
    }

    public DIRECTION spinDirection;

    public float spinSpeed = 50;

    public bool backwards = false;

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
        // Each frame turns by deltaTime × spinSpeed, so at 50 and 0.02 s that is 1 degree. The
        // Euler round trip gives -1 back as 359, which is the same turn.
        switch (spinDirection) {
            case DIRECTION.X:
                transform.Rotate(Quaternion.Euler((Time.deltaTime * spinSpeed) * (backwards? -1: 1), 0, 0).eulerAngles);
            break;
            case DIRECTION.Y:
                transform.Rotate(Quaternion.Euler(0, (Time.deltaTime * spinSpeed) * (backwards? -1: 1), 0).eulerAngles);
            break;
            case DIRECTION.Z:
                transform.Rotate(Quaternion.Euler(0, 0, (Time.deltaTime * spinSpeed) * (backwards? -1: 1)).eulerAngles);
            break;
        }
	}
}
