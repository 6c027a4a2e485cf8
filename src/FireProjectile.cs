/*
 * Fires the current weapon's projectiles from this object's position once its reload time has
 * passed, charging money for each projectile. Update adds frame time to timeSinceLastShot unless
 * paused. Fire checks the pause flag, that a weapon is set and that WeaponManager reports it
 * owned, then spawns one, two or three projectiles according to multiShotLevel. Each projectile
 * gets a random angular error scaled by the weapon's inaccuracy, and the weapon object is then
 * turned toward the shot. ChangeWeapon must run before the first shot, since it sets currentWeapon
 * and the weapon body that RotateWeapon turns.
 */
using System;
using UnityEngine;

/*
 * Logic: Player particles can be fired from it's current position towards a target
 * When firing, a cool down bar stars calculating
 * As long as it is cooling down, it cannot fire
 */
public class FireProjectile : AbstractBehaviour
{
    public Vector2 firePosition = Vector2.zero;
    public Color debugColor = Color.yellow;
    public float debugRadius = 3f;
    /// <summary>
    /// Degrees by which the outer projectiles of a double or triple shot are rotated either side of
    /// the aimed velocity; with 10, they fly at +10 and -10.
    /// </summary>
    public float multiShotDegree;
    /// <summary>
    /// Largest random error in degrees; it is reached only with accuracy 0 and a random factor of
    /// -1 or 1.
    /// </summary>
    public float maxShotErrorDegree;

    private float timeSinceLastShot;
    private Weapon currentWeapon;
    private GameObject currentWeaponObject;
    private Rigidbody2D currentWeaponBody2d;
    private bool paused;

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (paused)
        {
            return;
        }

        // The timer is frozen while paused, so reload progresses only during unpaused play.
        timeSinceLastShot += Time.deltaTime;
    }

    public void Fire(Vector2 velocity)
    {
        // Leaves the timer untouched when it returns here, so a blocked shot does not restart
        // reloading.
        if (paused || currentWeapon == null || !weaponManager.IsCurrentWeaponOwned())
        {
            return;
        }

        // The timer must strictly exceed reloadSpeed. It is reset before spawning, so the next
        // shot needs a full reload period.
        if (timeSinceLastShot > currentWeapon.reloadSpeed)
        {
            timeSinceLastShot = 0;
            // The level is cast to int. A value outside 0 to 2 spawns nothing, yet the timer has
            // already been reset and the weapon still rotates.
            switch ((int)currentWeapon.multiShotLevel)
            {
                case 0:
                    shootSingleProjectile(velocity);
                    break;
                case 1:
                    shootMultiProjectiles(velocity);
                    break;
                case 2:
                    shootTripleProjectiles(velocity);
                    break;
            }

            RotateWeapon(velocity);
        }
    }

    private void shootSingleProjectile(Vector2 velocity)
    {
        GameObject projectileObject = GameObjectUtil.Instantiate(currentWeapon.projectile, this.transform.position);
        Projectile projectile = projectileObject.GetComponent<Projectile>();
        projectile.OnShooting(CalculateInitVectorWithError(velocity));
        projectile.Damage = (int)currentWeapon.damage;
        // Cost scales with projectile count: a single shot costs bulletPrice, a double shot twice
        // that, and a triple shot three times that.
        gameManager.ChangeMoney(currentWeapon.bulletPrice* -1);
    }

    private void shootMultiProjectiles(Vector2 velocity)
    {
        GameObject firstProjectileObject = GameObjectUtil.Instantiate(currentWeapon.projectile, this.transform.position);
        GameObject secondProjectileObject = GameObjectUtil.Instantiate(currentWeapon.projectile, this.transform.position);

        Projectile firstProjectile = firstProjectileObject.GetComponent<Projectile>();
        Projectile secondProjectile = secondProjectileObject.GetComponent<Projectile>();

        // The pair is spread symmetrically, with no projectile on the aim line itself; the triple
        // shot below adds a centre projectile along the unrotated velocity.
        Vector2 firstProjectileVelocity = CalculatorUtil.RotateVectorByDegree(velocity, multiShotDegree);
        Vector2 secondProjectileVelocity = CalculatorUtil.RotateVectorByDegree(velocity, multiShotDegree * -1);
        firstProjectile.OnShooting(CalculateInitVectorWithError(firstProjectileVelocity));
        secondProjectile.OnShooting(CalculateInitVectorWithError(secondProjectileVelocity));
        firstProjectile.Damage = (int)currentWeapon.damage;
        secondProjectile.Damage = (int)currentWeapon.damage;

        gameManager.ChangeMoney(currentWeapon.bulletPrice* -1 * 2);
    }
    
    private void shootTripleProjectiles(Vector2 velocity)
    {
        GameObject firstProjectileObject = GameObjectUtil.Instantiate(currentWeapon.projectile, this.transform.position);
        GameObject secondProjectileObject = GameObjectUtil.Instantiate(currentWeapon.projectile, this.transform.position);
        GameObject thirdProjectileObject = GameObjectUtil.Instantiate(currentWeapon.projectile, this.transform.position);

        Projectile firstProjectile = firstProjectileObject.GetComponent<Projectile>();
        Projectile secondProjectile = secondProjectileObject.GetComponent<Projectile>();
        Projectile thirdProjectile = thirdProjectileObject.GetComponent<Projectile>();

        Vector2 firstProjectileVelocity = CalculatorUtil.RotateVectorByDegree(velocity, multiShotDegree);
        Vector2 secondProjectileVelocity = velocity;
        Vector2 thirdProjectileVelocity = CalculatorUtil.RotateVectorByDegree(velocity, multiShotDegree * -1);
        firstProjectile.OnShooting(CalculateInitVectorWithError(firstProjectileVelocity));
        secondProjectile.OnShooting(CalculateInitVectorWithError(secondProjectileVelocity));
        thirdProjectile.OnShooting(CalculateInitVectorWithError(thirdProjectileVelocity));
        firstProjectile.Damage = (int)currentWeapon.damage;
        secondProjectile.Damage = (int)currentWeapon.damage;
        thirdProjectile.Damage = (int)currentWeapon.damage;

        gameManager.ChangeMoney(currentWeapon.bulletPrice* -1 * 3);
    }

    /*
     * Accuracy below 100% should make shooting error bigger
     * Shooting error actually is a random vector with a limit magniture
     * Right now the error is [0 ... maxShotErrorDegree] degree more or less from initVector
     */
    private Vector2 CalculateInitVectorWithError(Vector2 initVector)
    {
        // Example: accuracy 0.8, a random value of 0.5 and maxShotErrorDegree 20 give (1 - 0.8) *
        // 0.5 * 20 = 2 degrees. Accuracy 1 always gives 0, so the shot follows initVector exactly.
        float shootingErrorDegree = (1 - currentWeapon.accuracy) * UnityEngine.Random.Range(-1f, 1f) * maxShotErrorDegree;
        return CalculatorUtil.RotateVectorByDegree(initVector, shootingErrorDegree);
    }

    private void RotateWeapon(Vector2 directionVector)
    {
        float degree = CalculatorUtil.GetAngleByVelocity(directionVector);
        // A NaN angle is skipped, so the weapon keeps its last rotation instead of receiving NaN.
        if (!Single.IsNaN(degree))
        {
            currentWeaponBody2d.MoveRotation(degree);
        }
    }

    public void ChangeWeapon(Weapon weapon)
    {
        this.currentWeapon = weapon;
        // Reads the weapon object from weaponManager, so the manager must already have switched to
        // this weapon; the Rigidbody2D found here is the one RotateWeapon turns.
        this.currentWeaponObject = weaponManager.GetCurrentWeaponGameObject();
        this.currentWeaponBody2d = currentWeaponObject.GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Returns 1 when the weapon is ready or none is set; otherwise it returns the fraction of the
    /// reload done, so 0.2 s into a 0.5 s reload gives 0.4.
    /// </summary>
    public float getReloadingPercentage()
    {
        float percentage = 1f;
        if (currentWeapon != null && timeSinceLastShot < currentWeapon.reloadSpeed) {
            percentage = timeSinceLastShot / currentWeapon.reloadSpeed;
        }
        return percentage;
    }

    public void OnPauseGame()
    {
        this.paused = true;
    }

    public void OnResumeGame()
    {
        this.paused = false;
    }
}
