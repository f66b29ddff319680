using UnityEngine;

public class mute : MonoBehaviour {
	public static bool mute1;

	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
	}
}
