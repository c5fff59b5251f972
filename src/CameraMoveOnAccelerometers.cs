/*
 * Tilts the camera's local rotation in response to device acceleration, on top of a random offset
 * angle. Each frame Update reads Input.acceleration (or zero when movementEnabledOnDevice is off)
 * and builds a resistance term that drifts against it. It then slerps toward a rotation built from
 * acceleration, resistance and targetOffsetVector. UpdateOffsets only rerolls targetOffsetVector,
 * which the next Update picks up.
 */
using UnityEngine;

public class CameraMoveOnAccelerometers : MonoBehaviour {
    public float cameraMovementSpeed = 10;
	public TweenRotation ParentTweenRotation;
    public float resistance = 5;
    public float maxAngleX = 3;
    public float maxAngleY = 10;

    public float maxCameraOffsetX = 5;
    public float maxCameraOffsetY = 30;
    
    public Vector3 resistanceVector;
    public Vector3 accelerationVector;
    public Vector3 offsetVector;
    public Vector3 targetOffsetVector;
    public Vector3 updateVector;
    public Quaternion targetRotation;
    public Vector3 cur;

    public float offsetMoveSpeed = 0.01f;

    public bool movementEnabledOnDevice;
    public bool movementEnabledInEditor;

    public float cameraOffsetX;
    public float cameraOffsetY;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (movementEnabledOnDevice)
        {
            accelerationVector =Input.acceleration;
        }
        else
        {
            accelerationVector = Vector3.zero;
        }
        // Clamping to length 1 keeps each axis within -1..1, so the angle terms below never exceed
        // maxAngleX or maxAngleY beyond the offset.
        accelerationVector = Vector3.ClampMagnitude(accelerationVector, 1);      
        // Resistance builds up against the acceleration at a rate of resistance per second, so a
        // held tilt is cancelled out gradually.
        resistanceVector = resistanceVector - ((accelerationVector) * Time.deltaTime * resistance);

        // Resistance is kept between 0 and the negated acceleration, so acceleration plus
        // resistance can only shrink toward zero. For example, y = -0.6 limits resistance.y to
        // 0..0.6 and the sum to -0.6..0. With zero acceleration the range collapses to 0, which
        // resets resistance.
        if (accelerationVector.y < 0)
        {
            resistanceVector.y = Mathf.Clamp(resistanceVector.y, 0, -accelerationVector.y);
        }
        else
        {
            resistanceVector.y = Mathf.Clamp(resistanceVector.y, -accelerationVector.y, 0);
        }

        if (accelerationVector.x < 0)
        {
            resistanceVector.x = Mathf.Clamp(resistanceVector.x, 0, -accelerationVector.x);
        }
        else
        {
            resistanceVector.x = Mathf.Clamp(resistanceVector.x, -accelerationVector.x, 0);
        }

        resistanceVector.z = 0;
		
        // Pitch comes from the y axis scaled by maxAngleX and yaw from the x axis scaled by
        // maxAngleY. For example, x = 0.5 with no resistance and maxAngleY 10 gives a yaw of the
        // offset plus 5 degrees.
        targetRotation = Quaternion.Euler(new Vector3(targetOffsetVector.x + (resistanceVector.y + accelerationVector.y) * maxAngleX, targetOffsetVector.y + (resistanceVector.x + accelerationVector.x) * maxAngleY, 0));
		
		
        // Slerp by deltaTime times cameraMovementSpeed eases toward the target. At speed 10 and 60
        // fps each frame covers about a sixth of the remaining angle.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, Time.deltaTime * cameraMovementSpeed);
	}
	public void UpdateOffsets() {
		// Random.value minus 0.5, doubled and scaled, spans -max..max; for example, -5..5 degrees
		// for X with the default maxCameraOffsetX.
		cameraOffsetX = (Random.value - 0.5f) * maxCameraOffsetX * 2;
		cameraOffsetY = (Random.value - 0.5f) * maxCameraOffsetY * 2;
        targetOffsetVector = new Vector3(cameraOffsetX, cameraOffsetY, 0);
	}
}
