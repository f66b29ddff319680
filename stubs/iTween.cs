// A small working replacement for the iTween tween library, with what GameManagerScript calls:
// MoveTo moves the target to the "y" given over "time" seconds of scaled time, linearly.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { linear }

    float fromY, toY, duration, elapsed;

    public static Hashtable Hash(params object[] args) {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) {
        iTween tween = target.AddComponent<iTween>();
        tween.fromY = target.transform.position.y;
        tween.toY = Convert.ToSingle(args["y"]);
        tween.duration = Convert.ToSingle(args["time"]);
    }

    void Update() {
        elapsed = Math.Min(elapsed + Time.deltaTime, duration);
        Vector3 p = transform.position;
        transform.position = new Vector3(p.x, fromY + (toY - fromY) * (duration > 0 ? elapsed / duration : 1), p.z);
        if (elapsed >= duration) {
            Destroy(this);
        }
    }
}
