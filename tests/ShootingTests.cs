/*
 * Checks robot movement and firing: when robots arrive, how they walk and climb, tap and hold
 * shots limited by reload, bullet price and automation, touches on UI, and the score of a kill.
 * Shots leave from (120, 200), and robots enter near x 1300 and walk at y 140.
 */
using System;
using UnityEngine;
using Xunit;

public class ShootingTests : Play
{
    [Fact]
    public void RobotsComeAtRandomDelaysWalkClimbTheObstacleAndBunniesJump()
    {
        GameManager game = StartGame();
        // The first robot comes after 4/1.1 to 7/1.1 s (about 3.64 to 6.36, plus 0.05 of slack)
        // and enters at x 1299 to 1300.
        Assert.True(RunUntil(() => Count<Killable>() == 1, 7));
        Assert.InRange(game.TimeElapsed, 4 / 1.1f, 7 / 1.1f + 0.05f);
        Killable robot = Find<Killable>();
        Assert.InRange(robot.transform.position.x, 1299f, 1300f);
        Animator animator = robot.GetComponent<Animator>();
        Engine.Run(1);
        Assert.Equal(Animations.WALKING, animator.GetInteger(Animations.ANIMSTATE_KEY));

        // Until the robot passes x 640 this records its highest point, whether it animated as
        // flying, and whether a bunny rose above y 160 right of x 800.
        float highest = 0;
        bool flew = false, bunnyJumped = false;
        Assert.True(RunUntil(() =>
        {
            highest = Math.Max(highest, robot.transform.position.y);
            flew |= animator.GetInteger(Animations.ANIMSTATE_KEY) == Animations.FLYING;
            foreach (Killable bunny in UnityEngine.Object.FindObjectsOfType<Killable>())
            {
                bunnyJumped |= bunny.type == Enemy.BUNNY_ROBOT && bunny.transform.position.x > 800 && bunny.transform.position.y > 160;
            }
            return robot.transform.position.x < 640;
        }, 40));
        Assert.True(highest > 150 + 40);
        Assert.True(flew);
        Assert.True(bunnyJumped);
        // Three seconds later the robot is back at y 140 and walking.
        Engine.Run(3);
        Assert.Equal(140f, robot.transform.position.y, 1);
        Assert.Equal(Animations.WALKING, animator.GetInteger(Animations.ANIMSTATE_KEY));
    }

    [Fact]
    public void ATapFiresTowardsThePointAtTheWeaponsPowerTurningAlongTheFlight()
    {
        StartGame();
        Engine.Run(1);
        // A tap at (520, 500) aims along (400, 300) from (120, 200), atan2 giving 36.87 degrees;
        // the arrow starts within 400 × 0.02 of x 120.
        Tap(520, 500);
        Rigidbody2D arrow = Find<Projectile>().GetComponent<Rigidbody2D>();
        Assert.InRange(arrow.transform.position.x, 120f, 120f + 400 * 0.02f);
        float aimed = Angle(new Vector2(400, 300));
        // An accuracy of 0.8 allows (1 - 0.8) × 5 = 1 degree either way, with 0.2 more below, and
        // the speed is about 400.
        float accuracyError = (1 - 0.8f) * 5f;
        Assert.InRange(Length(arrow.velocity), 399f, 400.5f);
        Assert.InRange(arrow.rotation, aimed - accuracyError - 0.2f, aimed + accuracyError);
        Assert.Equal(Angle(arrow.velocity), arrow.rotation, 3);

        // After a second the arrow has turned more than a degree downward and still faces along
        // its velocity.
        float launched = arrow.rotation;
        Engine.Run(1);
        Assert.Equal(Angle(arrow.velocity), arrow.rotation, 3);
        Assert.True(arrow.rotation < launched - 1);
    }

    [Fact]
    public void ReloadTimeAndBulletPriceLimitTheShots()
    {
        GameManager game = StartGame();
        Click("PistolButton");
        Click("BuyButton");
        // With the pistol an immediate second tap is stopped by reload and costs nothing; half a
        // second later a tap fires. Each shot costs 5 from the 1500 left.
        Engine.Run(1);
        Tap(600, 650);
        Tap(600, 650);
        Assert.Equal(1, Count<Projectile>());
        Assert.Equal(1500f - 5, game.money);

        Engine.Run(0.5f);
        Tap(600, 650);
        Assert.Equal(2, Count<Projectile>());
        Assert.Equal(1500f - 10, game.money);
    }

    [Fact]
    public void HoldingFiresOnlyAutomatedWeaponsAgainAndAgain()
    {
        GameManager game = StartGame();
        Engine.Run(1);
        // The bow fires once over a 1.5 s hold; the medium rifle fires four times in 1 s, at 8
        // each, from 500.
        Hold(600, 650, 1.5f);
        Assert.Equal(1, Count<Projectile>());

        Click("MediumRifleButton");
        Click("BuyButton");
        Hold(600, 650, 1f);
        Assert.Equal(1 + 4, Count<Projectile>());
        Assert.Equal(500f - 4 * 8, game.money);
    }

    [Fact]
    public void ATouchOnAUIColliderKeepsEveryTouchOfThatFrameFromFiring()
    {
        GameManager game = StartGame();
        Engine.Run(1);
        // A touch on the UI at (1240, 680) and one in the field begin in the same frame; nothing
        // fires, and a later tap in the field fires nothing either.
        Input.touches = new[]
        {
            new Touch { phase = TouchPhase.Began, position = new Vector2(1240, 680) },
            new Touch { phase = TouchPhase.Began, position = new Vector2(600, 300) }
        };
        Engine.Frame();
        Input.touches = new Touch[0];
        Engine.Run(1);
        Assert.Equal(0, Count<Projectile>());

        Tap(600, 300);
        Assert.Equal(0, Count<Projectile>());
    }

    [Fact]
    public void AnArrowKillsTheRobotAndTheMoneyRisesByItsScore()
    {
        GameManager game = StartGame();
        // Fires 20 units ahead of a robot left of x 630 and keeps the last time before money
        // changes as the kill time.
        Assert.True(RunUntil(() => Count<Killable>() > 0 && Find<Killable>().transform.position.x < 630, 45));
        Killable robot = Find<Killable>();
        Tap(robot.transform.position.x - 20, 150);
        float money = game.money, time = 0;
        Assert.True(RunUntil(() =>
        {
            time = game.money == money ? game.TimeElapsed : time;
            return game.money != money;
        }, 3));

        Vector3 at = robot.transform.position;
        // Score = 10 × (1 + distance/1280) × (1 + 0.02 × speed) × (1 + 0.01 × time); for example
        // 500, 20 and 30 s give 10 × 1.3906 × 1.4 × 1.3 ≈ 25.31.
        float distance = Length(new Vector2(at.x - 120, at.y - 200));
        float speed = Length(robot.GetComponent<Rigidbody2D>().velocity);
        float score = 10 * (1 + distance / 1280 * 1) * (1 + speed * 0.02f) * (1 + time * 0.01f);
        Assert.Equal(money + score, game.money, 3);
        // The robot is gone, the score shows truncated in a DisplayedScore clone, and one
        // normal-kill event waits to be flushed.
        Assert.True(robot == null);
        Assert.Equal(((int)score).ToString(), Shown("DisplayedScore(Clone)"));
        Assert.Equal(1, EventManager.i.eventsToFlush[Events.EVENT_KILLED_NORMAL]);
    }

    [Fact]
    public void AProjectilePassingThroughTheFlowerCollectsIt()
    {
        StartGame();
        Engine.Run(1);
        Assert.NotNull(GameObject.Find("PowerUpFlower"));
        // A shot through (640, 480) collects the flower within 3 s.
        Tap(640, 480);
        Assert.True(RunUntil(() => GameObject.Find("PowerUpFlower") == null, 3));
    }
}
