/*
 * Jitters a transform around its starting local position while shakeDuration is positive, counting
 * that time down every frame, then snaps back and holds still once it reaches zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
	public Transform camTransform;
	public float shakeDuration ;
	public float shakeAmount = 0.7f;			
	public float decreaseFactor = 1.0f;
	Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
		// Read once, so every shake offsets from and returns to the same place.
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shakeDuration > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

			// With decreaseFactor 1, a shakeDuration of 0.5 lasts half a second; with 2, a quarter
			// second.
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
