using UnityEngine;

/// <summary>
/// The guns the player carries, and the index of the one in hand.
/// </summary>
public class GunHandler : MonoBehaviour {
	public Gun[] Gun;
	public int CurrentGun;
}
