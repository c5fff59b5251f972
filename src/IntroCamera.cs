/*
 * Polls GameController.Instance.LevelLoaded every 0.1 s, then waits a fixed 4 seconds. It then
 * moves CameraAnimationMovementObject along the "IntroCameraMovement" iTween path while the
 * rotation tween turns toward destinationRotation. Both use INTRO_CAMERA_MOVE_TIME, so they finish
 * together.
 */
using UnityEngine;
using System.Collections;

public class IntroCamera : MonoBehaviour {
	public GameObject CameraAnimationMovementObject;
	
	public Vector3 destinationRotation;
    public TweenRotation cameraRotationTween;

	// Use this for initialization
	void Start () {
        StartCoroutine(IntroSequence());
	}
    
    private IEnumerator IntroSequence()
    {
        while (!GameController.Instance.LevelLoaded)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(4);
        iTween.MoveTo(CameraAnimationMovementObject, iTween.Hash("path", iTweenPath.GetPath("IntroCameraMovement"), "time", Constants.INTRO_CAMERA_MOVE_TIME, "easetype", iTween.EaseType.easeInOutSine));
        // The rotation tween is optional; without it only the position moves.
        if (cameraRotationTween != null)
        {
            cameraRotationTween.duration = Constants.INTRO_CAMERA_MOVE_TIME;
            cameraRotationTween.to = destinationRotation;
            cameraRotationTween.PlayForward();
        }
    }
}
