/*
 * A Collectable whose collection behaves exactly as the base class; itemID defaults to 1.
 */
using UnityEngine;

public class PowerUpFlower : Collectable
{
    public GameObject projectilePrefab;

    public int itemID = 1;

    protected override void OnCollect(GameObject target)
    {
        base.OnCollect(target);
    }
}
