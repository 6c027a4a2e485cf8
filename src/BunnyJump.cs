/*
 * Makes the object hop: whenever it starts touching an object tagged collisionTag, jumpPower is
 * added to its vertical velocity.
 */
using UnityEngine;

public class BunnyJump : AbstractBehaviour
{
    public float jumpPower = 100.0f;
    public string collisionTag = "Floor";

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    override protected void OnCollisionEnter2D(Collision2D collision) {
        base.OnCollisionEnter2D(collision);
        if(collision.gameObject.tag == collisionTag) {
            // Example: with jumpPower 100 and a vertical velocity of -20 at impact, the result is
            // 80 upward.
            body2d.velocity = new Vector2(body2d.velocity.x, body2d.velocity.y + jumpPower);
        }
    }
}
