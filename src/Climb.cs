/*
 * Lets a walking object climb. While it touches an object tagged collisionTag, FixedUpdate holds
 * its vertical velocity at climbingSpeed, and when that contact ends it gets one upward push.
 * OnReset clears the flag, so a reused object does not start out climbing.
 */
using UnityEngine;

/*
 * Let the AI climb while walking, going up to an other platform.
 */
public class Climb : AbstractBehaviour
{
    public float climbingSpeed = 100.0f;
    public string collisionTag = "Solid";

    private bool climbing;

    // Use this for initialization
    void Start () {
    }

    void FixedUpdate () {
        if(climbing) {
            body2d.velocity = new Vector2(body2d.velocity.x, climbingSpeed);
        }
    }

    override protected void OnCollisionEnter2D(Collision2D collision) {
        base.OnCollisionEnter2D(collision);
        if(collision.gameObject.tag == collisionTag) {
            climbing = true;
        }
    }

    override protected void OnCollisionExit2D(Collision2D collision) {
        base.OnCollisionExit2D(collision);
        if(collision.gameObject.tag == collisionTag) {
            // With climbingSpeed 100 the exit push is 150 upward; after that, FixedUpdate no
            // longer overrides vertical velocity, so gravity takes over.
            body2d.velocity = new Vector2(body2d.velocity.x, climbingSpeed * 1.5f);
            climbing = false;
        }
    }

    public override void OnReset() {
        base.OnReset();
        climbing = false;
    }
}
