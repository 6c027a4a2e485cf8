/// <summary>
/// Special weapons that the Truck and Plane buttons select.
/// </summary>
public enum SpecialWeapon
{
    TRUCK,
    PLANE
}
