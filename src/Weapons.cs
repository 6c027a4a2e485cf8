/// <summary>
/// Weapon IDs, used as indices of WeaponManager's arrays, so (Weapons)weapon.id finds the weapon's
/// entry in Events.
/// </summary>
public enum Weapons
{
    Bow = 1,
    Pistol = 2,
    MediumRifle = 3,
    BigRifle = 4
}
