/*
 * A projectile that turns its rigidbody to face its velocity every frame, using
 * CalculatorUtil.GetAngleByVelocity. It also turns once at launch, so it already faces the shot
 * direction before the first Update. On top of the base Killable rule, hitting an object tagged
 * destroyColliderTag ("Solid" by default) removes it.
 */
using UnityEngine;

public class RotatedProjectile : Projectile
{
    private float currentRotation;

    public string destroyColliderTag = "Solid";


    protected override void Start()
    {
        base.Start();
    }

    private void Update()
    {
        RotateProjectile(body2d.velocity);
    }

    private void RotateProjectile(Vector2 currentVelocity)
    {
        float angleByVelocity = GetAngleByVelocity(currentVelocity);

        // A NaN angle is skipped, so the body keeps its previous rotation.
        if (!float.IsNaN(angleByVelocity))
        {


            body2d.MoveRotation(angleByVelocity);
        }
    }

    protected override void Reset()
    {
        base.Reset();
    }

    private float GetAngleByVelocity(Vector2 velocity)
    {
        return CalculatorUtil.GetAngleByVelocity(velocity);
    }

    public override void OnShooting(Vector2 initVelocity)
    {
        base.OnShooting(initVelocity);

        RotateProjectile(initVelocity);
    }

    protected override void OnCollisionEnter2D(Collision2D target)
    {
        base.OnCollisionEnter2D(target);

        if (target.gameObject.tag == destroyColliderTag)
        {

            Reset();
            GameObjectUtil.Destroy(gameObject);
        }
    }


}
