/*
 * Jitters a transform's local position around its value at enable time while shake counts down,
 * then restores that position and removes the component.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
	public Transform camTransform;
	
	private Vector3 originalPos;	
	public float shake = 0.2f;	
	public float shakeAmount = 0.1f;
	public float decreaseFactor = 1.0f;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shake > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			// With the defaults, 0.2 counted down at rate 1 lasts about 0.2 seconds.
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shake = 0.0f;
			camTransform.localPosition = originalPos;
			Destroy(this);
		}
	}
	
}
