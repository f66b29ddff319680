using UnityEngine;

/// <summary>
/// The gun in hand. A pull of the trigger fires one round where the main camera looks; the bolt
/// then cycles (isreloading), and an empty magazine reloads (reloading) from the level's bullets.
/// </summary>
public class Gun : MonoBehaviour {
	// The magazine's size.
	public int gunBulletCount = 5;
	// 0 is the normal view; each step narrows it.
	public int IndexZoom;
	public bool reloading;
	public bool isreloading;
	public GameObject GunModel;
	public float ReloadTime = 1f;
	public float BoltTime = 0.5f;
	// The widest angle, in degrees, between the view and a target that is still hit.
	public float HitAngle = 2f;
	public float NormalView = 60f;
	public int KillCoins = 100;
	bool triggerHeld;

	// Update is called once per frame
	void Update () {
		GameManagerScript game = GameManagerScript.instance;
		if (!game) {
			return;
		}
		// 60, 30, 20 ... degrees for IndexZoom 0, 1, 2 ...
		Camera.main.fieldOfView = NormalView / (IndexZoom + 1);
		if (game.magBulletCount == 0 && game.NumofBullets > 0 && !reloading) {
			reloading = true;
			Invoke("Reload", ReloadTime);
		}
	}

	void Reload () {
		GameManagerScript game = GameManagerScript.instance;
		game.magBulletCount = Mathf.Min(gunBulletCount, game.NumofBullets);
		reloading = false;
	}

	/// <summary>
	/// Fires one round when the gun is ready: the nearest active target within HitAngle of the
	/// view is destroyed, counted and paid for. A miss costs the round only.
	/// </summary>
	public void Shoot () {
		GameManagerScript game = GameManagerScript.instance;
		if (triggerHeld || reloading || isreloading || game.magBulletCount == 0) {
			return;
		}
		triggerHeld = true;
		isreloading = true;
		Invoke("BoltDone", BoltTime);
		game.magBulletCount--;
		game.NumofBullets--;

		Transform view = Camera.main.transform;
		GameObject hit = null;
		float nearest = float.MaxValue;
		foreach (GameObject target in GameObject.FindGameObjectsWithTag("Target")) {
			Vector3 line = target.transform.position - view.position;
			if (Vector3.Angle(view.forward, line) <= HitAngle && line.magnitude < nearest) {
				hit = target;
				nearest = line.magnitude;
			}
		}
		if (hit) {
			Destroy(hit);
			if (game.isBonusLevel) {
				game.bonusCount++;
			} else {
				game.FinishedTargets++;
			}
			game.Coins += KillCoins;
		}
	}

	void BoltDone () {
		isreloading = false;
	}

	/// <summary>
	/// The trigger is released: the next pull fires again.
	/// </summary>
	public void StopShooting () {
		triggerHeld = false;
	}

	public void HideGun (bool hide) {
		GunModel.SetActive(!hide);
	}
}
