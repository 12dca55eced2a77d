using UnityEngine;

public class NeedleRotate : MonoBehaviour {

    Transform myTransform;

	// Use this for initialization
	void Start () 
    {
        myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Spins clockwise around Z at 500 degrees per second, independent of frame rate.
        myTransform.Rotate(-Vector3.forward * 500 * Time.deltaTime);
	}
}
