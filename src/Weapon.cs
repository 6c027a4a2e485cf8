/*
 * Holds a weapon's identity, prefab paths, prices and stats as public fields. The full constructor
 * copies baseReloadSpeed into reloadSpeed and baseDamage into damage, keeping base and current
 * values separate. It leaves the level fields and the weapon and projectile GameObjects at their
 * defaults.
 */
using UnityEngine;

public class Weapon
{
    public string name;
    public int id;

    public GameObject weapon;
    public GameObject projectile;

    public string weaponPrefabSrc;
    public string projectilePrefabSrc;

    public float baseReloadSpeed;
    public float reloadSpeed;
    public float power;
    public float baseDamage;
    public float damage;
    public bool automated;
    public float weaponPrice;
    public float bulletPrice;
    public float accuracy;
    public float reloadSpeedLevel;
    public float damageLevel;
    public float multiShotLevel;
    
    


    public Weapon()
    {

    }

    /// <summary>
    /// InputManager scales every shot vector from this power, so it acts as the launch strength of
    /// the weapon.
    /// </summary>
    public Weapon(string name, int id, string weaponPrefabSrc, string projectilePrefabSrc, float baseReloadSpeed, float power, float baseDamage, bool automated, float weaponPrice, float bulletPrice, float accuracy)
    {
        this.name = name;
        this.id = id;
        this.weaponPrefabSrc = weaponPrefabSrc;
        this.projectilePrefabSrc = projectilePrefabSrc;
        this.baseReloadSpeed = baseReloadSpeed;
        this.reloadSpeed = baseReloadSpeed;
        this.power = power;
        this.baseDamage = baseDamage;
        this.damage = baseDamage;
        this.automated = automated;
        this.weaponPrice = weaponPrice;
        this.bulletPrice = bulletPrice;
        this.accuracy = accuracy;
    }


}
