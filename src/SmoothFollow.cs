/*
 * Camera that follows a target from behind, easing its yaw and height toward the target's and then
 * looking at it.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	 /// <summary>
	 /// Runs in LateUpdate, after the target has moved this frame.
	 /// </summary>
	 void LateUpdate()
	{
		if (!target)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damping times deltaTime is the share of the gap closed each frame: a rotationDamping of
		// 3 at 60 fps closes 5%.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		transform.position = target.position;
		// The offset uses only the eased yaw; the downward tilt comes from the height and the
		// LookAt below.
		transform.position -= currentRotation * Vector3.forward * distance;

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		transform.LookAt (target);
	}

}
