using UnityEngine;

public class RotateHelicopterFan : MonoBehaviour {

    public enum Axis
    {
        right,  // use this for the blades
        up,		// use this for the rear fan
        forward // use this for top blades
    }

	public Axis axis;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// spin it fast
		if (axis == Axis.up)
		{
			// Degrees per second times frame time keeps spin speed independent of frame rate: at
			// 60 fps, 800 gives about 13.3 degrees a frame.
			transform.RotateAround(transform.position, transform.up, 800 * Time.deltaTime);
		}
		else  if (axis == Axis.right)
		{
			// Right and forward share 500 degrees a second.
			transform.RotateAround(transform.position, transform.right, 500 * Time.deltaTime);
		}
		else if (axis == Axis.forward)
		{
			transform.RotateAround(transform.position, transform.forward, 500 * Time.deltaTime);
		}
	}
}
