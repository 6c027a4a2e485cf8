/// <summary>
/// Weapon IDs, used as indices of WeaponManager's arrays. The upper case names are the same values,
/// so (Weapons)weapon.id finds the weapon's entry in Events.
/// </summary>
public enum Weapons
{
    Bow = 1,
    Pistol = 2,
    MediumRifle = 3,
    BigRifle = 4,

    BOW = Bow,
    PISTOL = Pistol,
    MEDIUM_RIFLE = MediumRifle,
    BIG_RIFLE = BigRifle
}
