using UnityEngine;

/// <summary>
/// The level-selection screen's script. The level reads whether a gun upgrade is offered.
/// </summary>
public class LevelselectionNew : MonoBehaviour {
	public static bool canUpgradeGun;
}
