/*
 * A Sendable that keeps the base OnSend. OnPauseGame saves body2d's velocity and gravity scale and
 * zeroes both, and OnResumeGame puts the saved values back.
 */
using UnityEngine;

public class Truck : Sendable
{
    private bool paused;

    private Vector2 velocityBeforePause;

    private float gravityScaleBeforePause;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public override void OnSend()
    {
        base.OnSend();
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
