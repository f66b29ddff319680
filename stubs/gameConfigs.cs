// A plain stand-in for the ads configuration service that GameManagerScript.Awake calls: no ads
// are shown; it only prints what it was asked to run.
using UnityEngine;

public class gameConfigs : MonoBehaviour {
    public const string INGAME_page = "INGAME";
    public static gameConfigs mee;

    void Awake() {
        mee = this;
    }

    public void runActions(string page, int count) {
        Debug.Log("gameConfigs: run " + count + " action(s) for " + page);
    }
}
