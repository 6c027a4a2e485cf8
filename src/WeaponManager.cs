/*
 * Holds the player's weapon list and shop buttons. Awake builds the weapon entries, marks only the
 * bow as owned and loads each weapon's gun and projectile prefabs. ChangeWeapon swaps the
 * displayed gun, hands the weapon to fireBehavior, and shows either the buy button (not owned) or
 * the three upgrade buttons (owned). Upgrade handlers price each step as weaponPrice times
 * upgradeLevelPriceMultiplier raised to the current level, spend through gameManager.ChangeMoney
 * and redraw the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : AbstractBehaviour
{

	/// <summary>
	/// Indexed by Weapons enum values cast to int; slots that Awake leaves empty stay null, and
	/// LoadPrefabsForWeapon skips them.
	/// </summary>
	public Weapon[] weapons = new Weapon[5];
	/// <summary>
	/// A non-null slot means the weapon is owned; IsCurrentWeaponOwned tests exactly that.
	/// </summary>
	public Weapon[] ownedWeapons = new Weapon[5];

	public Button buyButton;

	public Button upgradeSpeedButton;
	public Text upgradeSpeedButtonText;
	public Button upgradeDamageButton;
	public Text upgradeDamageButtonText;
	public Button upgradeMultiButton;
	public Text upgradeMultiButtonText;

	/// <summary>
	/// Example: weaponPrice 1000, multiplier 1.5, reloadSpeedLevel 2 gives an upgrade price of 1000
	/// * 2.25 = 2250.
	/// </summary>
	public float upgradeLevelPriceMultiplier;
	public float reloadSpeedLevelMultiplier;
	public float damageLevelMultiplier;
	/// <summary>
	/// Extra factor used only in the multi-shot price.
	/// </summary>
	public float multiShotPriceMultiplier;

	private Weapon currentWeapon;
	private GameObject currentWeaponGameObject;

	protected override void Awake()
	{
        base.Awake();

        weapons [(int) Weapons.Bow] = new Weapon("Bow", (int) Weapons.Bow, "Prefab/Guns/Bow", "Prefab/Projectiles/Arrow", 0.6f, 400f, 1f, false, 500, 0, 0.8f);
		weapons [(int) Weapons.Pistol] = new Weapon("Pistol", (int) Weapons.Pistol, "Prefab/Guns/Pistol", "Prefab/Projectiles/PistolBullet", 0.5f, 800f, 2, false, 1000, 5, 0.8f);
		weapons [(int) Weapons.MediumRifle] = new Weapon ("MediumRifle", (int) Weapons.MediumRifle, "Prefab/Guns/MediumRifle", "Prefab/Projectiles/RifleBullet", 0.3f, 800f, 2.5f, true, 2000, 8, 0.7f);
		weapons [(int) Weapons.BigRifle] = new Weapon("BigRifle", (int) Weapons.BigRifle, "Prefab/Guns/BigRifle", "Prefab/Projectiles/RifleBullet", 0.3f, 1200f, 5, true, 3000, 10, 0.8f);
		// Only the bow starts owned, so choosing any other weapon first shows the buy button.
		ownedWeapons[(int) Weapons.Bow] = weapons[(int) Weapons.Bow];

		foreach (Weapon weapon in weapons)
		{
			LoadPrefabsForWeapon(weapon);
		}
    }

	void Start ()
    {
        // Hidden at start; each ChangeWeapon call then decides whether it shows.
        SetVisibilityForBuyWeaponButton (false);
    }

	public Weapon GetCurrentWeapon()
	{
		return currentWeapon;
	}

	public GameObject GetCurrentWeaponGameObject()
	{
		return currentWeaponGameObject;
	}

	/// <summary>
	/// currentWeapon is set before the ownership check and updateUpgradeButtons, because both read
	/// it. weaponID must index a filled slot, since its gun prefab is instantiated.
	/// </summary>
	public void ChangeWeapon(int weaponID) {

		Weapon newWeapon =  weapons[weaponID];
		ModifyWeaponObject (newWeapon);
		fireBehavior.ChangeWeapon (newWeapon);
		currentWeapon = newWeapon;

		if (IsCurrentWeaponOwned())
		{
			SetVisibilityForBuyWeaponButton (false);
		} else
		{
			SetVisibilityForBuyWeaponButton (true);
			buyButton.GetComponentInChildren<Text> ().text = (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_BUY : Strings.ENG_GAME_BUY) + currentWeapon.weaponPrice + " " + (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_CURRENCY : Strings.ENG_CURRENCY);
		}

		updateUpgradeButtons ();
	}

	public bool IsCurrentWeaponOwned ()
	{
		return ownedWeapons [currentWeapon.id] != null;
	}

	/// <summary>
	/// Only records ownership and swaps the buttons; charging the price is left to the caller, as
	/// GameManager.BuyNewWeaponButtonClicked does.
	/// </summary>
	public void BuyWeapon(int id)
	{
		ownedWeapons [id] = weapons [id];
		SetVisibilityForBuyWeaponButton (false);
		ShowUpgradeButtons ();
		updateUpgradeButtons ();
	}

	private void LoadPrefabsForWeapon(Weapon weapon)
	{
		if (weapon != null)
		{
			// Resources.Load returns null when no asset exists at the path.
			weapon.weapon = (GameObject)Resources.Load(weapon.weaponPrefabSrc, typeof(GameObject));
			weapon.projectile = (GameObject)Resources.Load(weapon.projectilePrefabSrc, typeof(GameObject));
		}
	}

	private void  ModifyWeaponObject(Weapon newWeapon)
	{
		// The previous gun object is destroyed so only one is ever shown.
		if (currentWeaponGameObject != null)
		{
			Destroy (currentWeaponGameObject);
		}

		// The gun is placed 20 units to the right of this object.
		Vector2 position = new Vector2 ( this.transform.position.x + 20, this.transform.position.y);
		currentWeaponGameObject = Instantiate (newWeapon.weapon, position, this.transform.rotation);
	}

	public void SetVisibilityForBuyWeaponButton(bool visible)
	{
		Text text = buyButton.GetComponentInChildren<Text> ();
		Image img = buyButton.GetComponent<Image> ();

		// Hides by disabling the Button, its Image and its child Text, not by deactivating the
		// GameObject.
		this.buyButton.enabled = visible;
		img.enabled = visible;
		text.enabled = visible;

	}

	private void updateUpgradeButtons()
	{
		if (IsCurrentWeaponOwned())
		{
			ShowUpgradeButtons ();
			// The label shows the next level (current + 1) and its price, formatted "N0" with
			// group separators and no decimals.
			upgradeSpeedButtonText.text = (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_WEAPON_SPEED : Strings.ENG_GAME_WEAPON_SPEED) +  ( currentWeapon.reloadSpeedLevel + 1 )  + "\n" + (currentWeapon.weaponPrice * Mathf.Pow(upgradeLevelPriceMultiplier, currentWeapon.reloadSpeedLevel)).ToString("N0") + " " + (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_CURRENCY : Strings.ENG_CURRENCY);
			upgradeDamageButtonText.text = (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_WEAPON_DAMAGE : Strings.ENG_GAME_WEAPON_DAMAGE)  + (currentWeapon.damageLevel + 1) + "\n" + (currentWeapon.weaponPrice * Mathf.Pow(upgradeLevelPriceMultiplier, currentWeapon.damageLevel)).ToString("N0") + " " + (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_CURRENCY : Strings.ENG_CURRENCY);
            // Reads "double shot" at level 0 and "triple shot" afterwards; its price also includes
            // multiShotPriceMultiplier.
            upgradeMultiButtonText.text = (currentWeapon.multiShotLevel == 0 ? (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_WEAPON_DOUBLE_SHOT : Strings.ENG_GAME_WEAPON_DOUBLE_SHOT) : (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_WEAPON_TRIPLE_SHOT : Strings.ENG_GAME_WEAPON_TRIPLE_SHOT)) + "\n" +  (currentWeapon.weaponPrice * multiShotPriceMultiplier * Mathf.Pow(upgradeLevelPriceMultiplier, currentWeapon.multiShotLevel)).ToString("N0") + " " + (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_CURRENCY : Strings.ENG_CURRENCY);

			// ShowUpgradeButtons above turns this button on first, so the hide must come after it.
			// Once the level passes 1, meaning two upgrades, the button stays hidden.
			if (currentWeapon.multiShotLevel > 1)
			{
				SetVisibilityForButton(upgradeMultiButton, false);
			}

		}
		else
		{
			HideUpgradeButtons ();
		}
	}

	public void SetVisibilityForButton(Button button, bool visible)
	{
		Text text = button.GetComponentInChildren<Text> ();
		Image img = button.GetComponent<Image> ();

		button.enabled = visible;
		img.enabled = visible;
		text.enabled = visible;
	}

	private void ShowUpgradeButtons()
	{
		SetVisibilityForButton (upgradeSpeedButton, true);
		SetVisibilityForButton (upgradeDamageButton, true);
		SetVisibilityForButton (upgradeMultiButton, true);
	}

	private void HideUpgradeButtons()
	{
		SetVisibilityForButton (upgradeSpeedButton, false);
		SetVisibilityForButton (upgradeDamageButton, false);
		SetVisibilityForButton (upgradeMultiButton, false);
	}

	public void onUpgradeSpeedButtonClicked()
	{
		float price = currentWeapon.weaponPrice * Mathf.Pow(upgradeLevelPriceMultiplier, currentWeapon.reloadSpeedLevel);
		// The check uses <, so exactly enough money buys the upgrade; the price formula must match
		// the label built in updateUpgradeButtons.
		if (gameManager.money < price)
		{
			gameManager.ShowMainText(Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_NOT_ENOUGH_MONEY : Strings.ENG_GAME_NOT_ENOUGH_MONEY);
		}
		else
		{
			gameManager.ChangeMoney(price * -1);

			currentWeapon.reloadSpeedLevel++;
			// Multiplied at each level, so the change compounds.
			currentWeapon.reloadSpeed *= reloadSpeedLevelMultiplier;
			EventTrackerUtil.trackWeaponEvent(Events.weaponSpeedUpgradeEvents, (Weapons)currentWeapon.id);
		}
		updateUpgradeButtons ();
	}

	public void onUpgradeDamageButtonClicked()
	{
		float price = currentWeapon.weaponPrice * Mathf.Pow(upgradeLevelPriceMultiplier, currentWeapon.damageLevel);

		if (gameManager.money < price)
		{
			gameManager.ShowMainText(Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_NOT_ENOUGH_MONEY : Strings.ENG_GAME_NOT_ENOUGH_MONEY);
		}
		else
		{
			gameManager.ChangeMoney(price * -1);

			currentWeapon.damageLevel++;
			currentWeapon.damage *= damageLevelMultiplier;
			EventTrackerUtil.trackWeaponEvent(Events.weaponDamageUpgradeEvents, (Weapons)currentWeapon.id);
		}
		updateUpgradeButtons ();
	}

	public void onUpgradeMultiShotButtonClicked()
	{
		float price = currentWeapon.weaponPrice * multiShotPriceMultiplier * Mathf.Pow(upgradeLevelPriceMultiplier, currentWeapon.multiShotLevel);
		if (gameManager.money < price)
		{
			gameManager.ShowMainText(Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_NOT_ENOUGH_MONEY : Strings.ENG_GAME_NOT_ENOUGH_MONEY);
		}
		else
		{
			gameManager.ChangeMoney(price * -1);

			// Only the level goes up here; no weapon stat is changed in this method.
			currentWeapon.multiShotLevel++;
			EventTrackerUtil.trackWeaponEvent(Events.weaponMultiUpgradeEvents, (Weapons)currentWeapon.id);
		}
		updateUpgradeButtons ();
	}
}
