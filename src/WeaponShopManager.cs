using UnityEngine;

/// <summary>
/// Weapon shop of the weapon selection panel; the main menu pauses it while the shop overlays it.
/// </summary>
public class WeaponShopManager : MonoBehaviour
{
}
