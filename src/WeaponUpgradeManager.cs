using UnityEngine;

/// <summary>
/// Weapon upgrades of the weapon selection panel; the main menu pauses it while the shop overlays it.
/// </summary>
public class WeaponUpgradeManager : MonoBehaviour
{
}
