using UnityEngine;

/// <summary>
/// Adds 100 degrees per second about Y, independent of frame rate.
/// </summary>
public class Rotate : MonoBehaviour
{
    private Vector3 angle;

	// Use this for initialization
	void Start ()
    {
        // Starts from the current orientation, so the X and Z tilt is kept.
        angle = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update ()
    {
        angle.y += Time.deltaTime * 100;
        transform.eulerAngles = angle;
	}
}
