using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour 
{
	public int maxPlaneCount;
	public int minDelayTime;
	public int maxDelayTime;
	public int minPatrolSpeed;
	public int MaxPatrolSpeed;
	public GameObject []initPos;
	public GameObject []planes;
	
	public Transform[]  waypoints;
	public bool  instantiatePlane;
	int planesCount;
	GameManagerScript ctr;
	public Transform[] WaypointGroups;
	// Use this for initialization
	void Start () 
	{
		ctr = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
	}

	// Update is called once per frame
	void Update ()
	{
		if (instantiatePlane) 
		{
			StartCoroutine ("PlaneInstant");
			instantiatePlane = false;
		}
	}
	
	public void TriggerInstantiate()
	{
		StartCoroutine ("PlaneInstant");
	}
	
	/// <summary>
	/// Counts the plane, waits a random delay, spawns it at a random start point on a random route,
	/// then chains itself until planesCount reaches the level's TotalFlights. At least one plane always
	/// spawns.
	/// </summary>
	IEnumerator PlaneInstant()
 	{
		 	Transform TempPos= initPos[Random.Range(0,initPos.Length)].gameObject.transform;
			print("plane instantiated"+planesCount+"_"+ctr.TotalFlights);
			planesCount++;
			// Integer Random.Range excludes its upper bound, so the delay runs from minDelayTime
			// to maxDelayTime minus 1 seconds. Patrol speed follows the same rule.
			yield return new WaitForSeconds(Random.Range(minDelayTime,maxDelayTime)); 
			GameObject newPlane = Instantiate(planes[Random.Range(0,planes.Length)],TempPos.position, TempPos.rotation) as GameObject; 
			Transform WaypointParent=WaypointGroups[Random.Range(0,WaypointGroups.Length)];
			int count=WaypointParent.childCount;
			// Each plane gets a new array, so no two planes share one.
			waypoints=new Transform[count];
			for(int i=0;i<count;i++)
			{
				waypoints[i]=WaypointParent.GetChild(i).transform;
			}
			 newPlane.gameObject.GetComponent<waypointscript>().wayPoints=waypoints;
   			 newPlane.gameObject.GetComponent<waypointscript>().Patrolspeed =Random.Range(minPatrolSpeed,MaxPatrolSpeed);

		 	if(planesCount<ctr.TotalFlights)
		 	{  
				 StartCoroutine("PlaneInstant");
		 	}
  	}
}
