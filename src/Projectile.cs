/*
 * Drives a projectile through its Rigidbody2D. OnShooting resets it and sets its velocity. Hitting
 * any object that has a Killable component deactivates it and removes it through
 * GameObjectUtil.Destroy. Pausing saves the velocity and gravity scale, zeroes both, and
 * FixedUpdate holds the velocity at zero until resume restores the saved values.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    protected Rigidbody2D body2d;

    private float damage;

    private bool paused;

    private Vector2 velocityBeforePause;

    private float gravityScaleBeforePause;

    public float Damage
    {
        get
        {
            return damage;
        }

        set
        {
            damage = value;
        }
    }

    protected virtual void Awake()
    {
        body2d = GetComponent<Rigidbody2D>();
    }

    protected virtual void Start()
    {

    }

    private void FixedUpdate()
    {
        if (paused)
        {
            body2d.velocity = Vector2.zero;
            return;
        }
    }

    protected virtual void OnCollisionEnter2D(Collision2D target)
    {
        // A collision with an object that has no Killable component leaves the projectile in
        // flight.
        if(target == null || target.gameObject.GetComponent<Killable>() == null)
        {
            return;
        }
        
        Reset();
        gameObject.SetActive(false);
        GameObjectUtil.Destroy(gameObject);
    }

    protected virtual void Reset()
    {
        
    }

    public virtual void OnShooting(Vector2 initVelocity)
    {
        Reset();
        SetVelocity(initVelocity);
    }

    private void SetVelocity(Vector2 velocity)
    {
        body2d.velocity = velocity;
    }

    public void OnPauseGame()
    {
        paused = true;
        velocityBeforePause = body2d.velocity;
        gravityScaleBeforePause = body2d.gravityScale;
        body2d.velocity = Vector2.zero;
        body2d.gravityScale = 0f;
    }
    
    public void OnResumeGame()
    {
        paused = false;
        body2d.velocity = velocityBeforePause;
        body2d.gravityScale = gravityScaleBeforePause;
    }
}
