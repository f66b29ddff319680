using UnityEngine;

public class Manager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Empty virtual hook for subclasses to override.
	/// </summary>
	public virtual void some(){}
} 
