using UnityEngine;

/// <summary>
/// The background music object "BGMusic". It lasts across scenes; a copy met in a later scene
/// removes itself, so there is only one.
/// </summary>
public class dontDestroyMusic : MonoBehaviour {
	public static dontDestroyMusic instance;

	void Awake () {
		if (instance && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Turns the music off as a level starts. The pause menu's Home button turns it back on.
	/// </summary>
	public void SceneChanged () {
		GetComponent<AudioSource>().enabled = false;
	}
}
