/*
 * Forces the object's horizontal speed to velocity.x on every physics step and leaves vertical
 * motion to physics. Pausing stores the current velocity and gravity scale, then zeroes both so
 * the body hangs still; resuming restores them. Restart puts the stored values back only if it is
 * called while paused, and it leaves paused set, so FixedUpdate keeps zeroing velocity until
 * OnResumeGame.
 */
using UnityEngine;

// Instantly changes x axis veloxity of an object
public class InstantVelocity : MonoBehaviour
{
    public Vector2 velocity = Vector2.zero;
    private bool paused;
    private Vector2 velocityBeforePause;
    private float gravityScaleBeforePause;
    private Rigidbody2D body2d;

	private void Awake ()
    {
        body2d = GetComponent<Rigidbody2D> ();
	}

	private void FixedUpdate ()
    {
        if (paused)
        {
            // Velocity is zeroed again on each step, so anything that pushes the body during a
            // pause is undone.
            body2d.velocity = Vector2.zero;
            return;
        }
        
        body2d.velocity= new Vector2(velocity.x, body2d.velocity.y);
	}

    public void OnPauseGame()
    {
        this.paused = true;
        this.velocityBeforePause = body2d.velocity;
        this.gravityScaleBeforePause = body2d.gravityScale;
        body2d.velocity = Vector2.zero;
        body2d.gravityScale = 0;
    }

    public void OnResumeGame()
    {
        this.paused = false;
        body2d.velocity = this.velocityBeforePause;
        body2d.gravityScale = this.gravityScaleBeforePause;
    }

    public void Restart() {
        if (paused) {
            body2d.gravityScale = gravityScaleBeforePause;
            body2d.velocity = velocityBeforePause;
        }
    }
}
