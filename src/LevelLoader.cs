/*
 * Backs a level-select button: Start makes each of three themes' unlock counters in PlayerPrefs at
 * least 1, then shows Button[0] when this Level is unlocked for the current theme and Button[1]
 * otherwise. Clicking an unlocked button saves Level, points LoadingCode.LevelToGo at the theme
 * scene and opens the Loading scene.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	public int Level;	
	int CurrentTheme;
	
	public GameObject Lock;
	
	public Sprite[] Button; 

	// Use this for initialization
	void Start () {
		CurrentTheme = PlayerPrefs.GetInt("CurrentTheme");
		Debug.Log("jlki"+PlayerPrefs.GetInt("LevelsUnlocked1"));
		// A missing key reads as 0, so this makes level 1 of each theme playable.
		if (PlayerPrefs.GetInt("LevelsUnlocked1")==0)
		{
			PlayerPrefs.SetInt("LevelsUnlocked1",1);
		}
		if (PlayerPrefs.GetInt("LevelsUnlocked2")==0)
		{
			PlayerPrefs.SetInt("LevelsUnlocked2",1);
		}
		if (PlayerPrefs.GetInt("LevelsUnlocked3")==0)
		{
			PlayerPrefs.SetInt("LevelsUnlocked3",1);
		}
		
		if (transform.FindChild("Lock")) {
			Lock = transform.FindChild("Lock").gameObject ;
		}
		
		// With 3 levels unlocked, Level 2 gets Button[0] and Level 4 gets Button[1].
		if (PlayerPrefs.GetInt ("LevelsUnlocked"+CurrentTheme)>=Level) {

			GetComponent<SpriteRenderer>().sprite=Button[0];
		} else if(PlayerPrefs.GetInt ("LevelsUnlocked"+CurrentTheme)<Level) {
			GetComponent<SpriteRenderer>().sprite=Button[1];
		} 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown() {
		if (PlayerPrefs.GetInt ("LevelsUnlocked"+CurrentTheme)>=Level) {
			if (mute.mute1!=true) {
				AudioSource.PlayClipAtPoint(Resources.Load("BUTTON") as AudioClip ,GameObject.FindGameObjectWithTag("MainCamera").transform.position);
			}
			
			Debug.Log (Level);
			PlayerPrefs.SetInt("Level",Level);
			LoadingCode.LevelToGo = "Theme"+CurrentTheme;
			Application.LoadLevel("Loading");
		}
		else{
			Debug.Log ("LevelLocked");
		}
	}
	
	void unlockLevels() {
		PlayerPrefs.SetInt ("LevelsUnlocked1",10);
		PlayerPrefs.SetInt ("LevelsUnlocked2",10);
		PlayerPrefs.SetInt ("LevelsUnlocked3",10);

	}
	void LockLevels() {
		
		PlayerPrefs.SetInt ("LevelsUnlocked1",1);
		// The next Start raises these zeros back to 1.
		PlayerPrefs.SetInt ("LevelsUnlocked2",0);
		PlayerPrefs.SetInt ("LevelsUnlocked3",0);
	}
}
