/*
 * Spins its object about the world up axis while auto spin is on and the user isn't in control,
 * with the current speed easing toward TargetSpinSpeed.
 */
using UnityEngine;

public class RotateOnDrag : MonoBehaviour {
    public Vector3 TargetSpinSpeed = new Vector3(0, -10, 0);
    public Vector3 CurrentSpinSpeed;
    public bool AllowAutoSpin = true;
    public bool AllowUserDragging = true;

    private bool _userControlled;
    private float _dragMultiplier;

    private Transform _cachedTransform;
    private Ray _ray;
    private Camera _mainCam;

    private float lerpSpeed = 1.5f;

    void Start() {
        _mainCam = Camera.main;
        CurrentSpinSpeed = new Vector3();
        // Scales against a 1024-pixel width, so a 2048-pixel-wide screen gives 0.5.
        _dragMultiplier = 1.0f * (1024.0f / Screen.width);
    }

    Vector3 lastMousePosition;


    void Update() {
        if (!_userControlled && AllowAutoSpin) {
            // A lerp factor of deltaTime × 1.5 closes about 2.5% of the gap per frame at 60 fps,
            // and only the y component turns the object.
            CurrentSpinSpeed = Vector3.Lerp(CurrentSpinSpeed, TargetSpinSpeed, Time.deltaTime * lerpSpeed);
            transform.Rotate(Vector3.up, CurrentSpinSpeed.y * Time.deltaTime, Space.World);
        }
    }
}
