using UnityEngine;

/// <summary>
/// Flies the plane from waypoint to waypoint in order at Patrolspeed units a second, facing where
/// it goes. Past the last waypoint the plane has escaped and is destroyed.
/// </summary>
public class waypointscript : MonoBehaviour {
	public Transform[] wayPoints;
	public float Patrolspeed;
	int next;

	// Update is called once per frame
	void Update () {
		if (next == wayPoints.Length) {
			Destroy(gameObject);
			return;
		}
		Vector3 line = wayPoints[next].position - transform.position;
		if (line.magnitude > 0) {
			transform.rotation = Quaternion.LookRotation(line);
		}
		transform.position = Vector3.MoveTowards(transform.position, wayPoints[next].position, Patrolspeed * Time.deltaTime);
		if (line.magnitude <= Patrolspeed * Time.deltaTime) {
			next++;
		}
	}
}
