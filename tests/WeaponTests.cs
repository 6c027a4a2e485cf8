/*
 * Checks the weapon shop and the special weapons: buying, the step down when money runs short,
 * multi-shot, speed and damage upgrades with their prices and events, and the truck and plane.
 * Each game starts with 2500 and the bow, so every expected balance is a subtraction from 2500.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
    [Fact]
    public void AWeaponNotOwnedShowsItsPriceAndIsBoughtOnlyWithEnoughMoney()
    {
        GameManager game = StartGame();
        WeaponManager weapons = Find<WeaponManager>();
        Click("PistolButton");
        // A weapon not owned shows its price and allows no upgrade; buying the 1000 pistol leaves
        // 1500 and enables the upgrades.
        Assert.Equal("Buy: 1000 $", Shown("BuyButtonText"));
        Assert.False(Enabled("UpgradeSpeedButton"));

        Click("BuyButton");
        Assert.Equal(1500f, game.money);
        Assert.True(weapons.IsCurrentWeaponOwned());
        Assert.False(Enabled("BuyButton"));
        Assert.True(Enabled("UpgradeSpeedButton"));

        // The big rifle costs more than 1500, so the purchase fails with a message, no money is
        // taken, and the message is gone by 2.1 s.
        Click("BigRifleButton");
        Click("BuyButton");
        Assert.Equal(Strings.ENG_GAME_NOT_ENOUGH_MONEY, Shown("TextDisplayer"));
        Assert.False(weapons.IsCurrentWeaponOwned());
        Assert.Equal(1500f, game.money);
        Engine.Run(2.1f);
        Assert.Null(Shown("TextDisplayer"));
    }

    [Fact]
    public void MoneyBelowTheBulletPriceStepsTheWeaponDown()
    {
        GameManager game = StartGame();
        Click("MediumRifleButton");
        Click("BuyButton");
        Assert.Equal(500f, game.money);

        // A 20 s hold fires 62 shots at 8 each, 500 - 496 = 4, which is below the rifle's 8 per
        // shot, so the weapon steps down to the pistol.
        Hold(120, 700, 20f);
        Assert.Equal(500f - 62 * 8, game.money);
        Assert.Equal((int)Weapons.Pistol, Find<WeaponManager>().GetCurrentWeapon().id);
    }

    [Fact]
    public void MultiShotUpgradesGiveDoubleThenTripleShotsAndTheButtonGoes()
    {
        GameManager game = StartGame();
        // The first multi upgrade costs 1000 and gives two shots 20 degrees apart, ±2; triple shot
        // then costs 1,500, with an invariant-culture separator.
        Click("UpgradeMultiButton");
        Assert.Equal(1500f, game.money);
        Assert.Equal("Triple Shot\n1,500 $", Shown("UpgradeMultiButtonText"));
        Engine.Run(1);
        Tap(600, 400);
        float[] angles = UnityEngine.Object.FindObjectsOfType<Projectile>().Select(p => Angle(p.GetComponent<Rigidbody2D>().velocity)).OrderBy(a => a).ToArray();
        Assert.Equal(2, angles.Length);
        Assert.InRange(angles[1] - angles[0], 2 * 10 - 2, 2 * 10 + 2);

        // Buying triple shot takes money to 0 and disables the button; the 2 earlier arrows plus 3
        // new ones make 5, and the bow's multi event is counted twice.
        Click("UpgradeMultiButton");
        Assert.Equal(0f, game.money);
        Assert.False(Enabled("UpgradeMultiButton"));
        Engine.Run(1);
        Tap(600, 400);
        Assert.Equal(2 + 3, Count<Projectile>());
        Assert.Equal(2, EventManager.i.eventsToFlush[Events.weaponMultiUpgradeEvents[Weapons.Bow]]);

        // With no money left, a speed upgrade is refused with the message.
        Click("UpgradeSpeedButton");
        Assert.Equal(Strings.ENG_GAME_NOT_ENOUGH_MONEY, Shown("TextDisplayer"));
    }

    [Fact]
    public void SpeedAndDamageUpgradesCostMoreEachLevelAndTakeEffect()
    {
        GameManager game = StartGame();
        Weapon bow = Find<WeaponManager>().GetCurrentWeapon();
        // Speed costs 500 and then 750, and each level multiplies reloadSpeed by 0.8: 0.6, then
        // 0.48, then 0.384.
        Click("UpgradeSpeedButton");
        Assert.Equal(2000f, game.money);
        Assert.Equal(0.6f * 0.8f, bow.reloadSpeed);
        Assert.Equal("Speed Lvl2\n750 $", Shown("UpgradeSpeedButtonText"));
        Click("UpgradeSpeedButton");
        Assert.Equal(1250f, game.money);
        Assert.Equal(0.6f * 0.8f * 0.8f, bow.reloadSpeed);

        // Damage costs 500 (1250 → 750) and sets the bow's damage to 1.5; the next level is priced
        // 750.
        Click("UpgradeDamageButton");
        Assert.Equal(750f, game.money);
        Assert.Equal(1.5f, bow.damage);
        Assert.Equal("Damage Lvl2\n750 $", Shown("UpgradeDamageButtonText"));
        Assert.Equal(1, EventManager.i.eventsToFlush[Events.weaponDamageUpgradeEvents[Weapons.Bow]]);
    }

    [Fact]
    public void TheTruckAndThePlaneArePaidForAndKillTheRobotsTheyTouch()
    {
        GameManager game = StartGame();
        Assert.True(RunUntil(() => Count<Killable>() > 0, 7));
        Killable robot = Find<Killable>();
        // The truck costs 300 at level 1 (2500 → 2200), kills the robot within 6 s, and the kill
        // raises money.
        Click("TruckButton");
        Assert.Equal(2200f, game.money);
        Assert.NotNull(GameObject.Find("Truck(Clone)"));
        Assert.True(RunUntil(() => robot == null, 6));
        Assert.True(game.money > 2200f);

        Assert.True(RunUntil(() => Count<Killable>() > 0, 10));
        robot = Find<Killable>();
        float money = game.money;
        // The plane costs 500 times the level and starts at y 170 with x between -60 and 0.
        Click("PlaneButton");
        Assert.Equal(money - 500 * game.currentLevel, game.money);
        Vector3 plane = GameObject.Find("Plane(Clone)").transform.position;
        Assert.Equal(170f, plane.y);
        Assert.InRange(plane.x, -60f, 0f);
        Assert.True(RunUntil(() => robot == null, 6));
    }

    [Fact]
    public void SpecialWeaponPricesGrowByLevelAndNeedMoreMoneyThanThePrice()
    {
        GameManager game = StartGame();
        // At level 2 the prices double: truck 600, plane 1000.
        Assert.True(RunUntil(() => game.currentLevel == 2, 9));
        Assert.Equal("600 $", Shown("TruckButtonText"));
        Assert.Equal("1000 $", Shown("PlaneButtonText"));

        // After buying the rifle, 500 is left, under the truck's 600, so no truck appears and no
        // money is taken.
        Click("MediumRifleButton");
        Click("BuyButton");
        Click("TruckButton");
        Assert.Null(GameObject.Find("Truck(Clone)"));
        Assert.Equal(Strings.ENG_GAME_NOT_ENOUGH_MONEY, Shown("TextDisplayer"));
        Assert.Equal(500f, game.money);
    }
}
