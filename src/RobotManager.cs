/*
 * Picks the robot's animation each frame from its 2D physics velocity and writes the choice to one
 * Animator integer.
 */
using UnityEngine;

public class RobotManager : AbstractBehaviour {

    private Animator animator;

    protected override void Awake()
    {
        base.Awake();

        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        float absXVelocity = Mathf.Abs(body2d.velocity.x);
        float absYVelocity = Mathf.Abs(body2d.velocity.y);

        // Vertical motion wins, so a robot moving diagonally shows as flying; walking needs zero
        // vertical speed.
        if (absYVelocity > 0)
        {
            ChangeAnimationState(Animations.FLYING);
        }
        else if (absXVelocity > 0)
        {
            ChangeAnimationState(Animations.WALKING);
        }
        else
        {
            ChangeAnimationState(Animations.IDLE);
        }
    }

    private void ChangeAnimationState(int value)
    {
        animator.SetInteger(Animations.ANIMSTATE_KEY, value);
    }
}
