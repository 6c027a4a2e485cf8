/*
 * Base class for the game's MonoBehaviour components. Awake caches sibling components on the same
 * GameObject, plus the GameManager found on the object named "GameManager", so subclasses can use
 * body2d, weaponManager, gameManager and the rest without their own lookups. A subclass that
 * overrides Awake has to call base.Awake, or these fields stay null. The collision hooks and
 * OnReset are empty virtuals for subclasses to fill; Killable calls OnReset on every
 * AbstractBehaviour of an object before destroying it.
 */
using UnityEngine;

public abstract class AbstractBehaviour : MonoBehaviour
{
    public MonoBehaviour[] dissableScripts;
    protected Rigidbody2D body2d;
    protected TouchInputManager touchInputManager;
    protected FireProjectile fireBehavior;
    protected WeaponManager weaponManager;
    protected GameManager gameManager;
    protected SpriteRenderer spriteRenderer;

    virtual protected void Awake()
    {
        body2d = GetComponent<Rigidbody2D>();
        touchInputManager = GetComponent<TouchInputManager>();
        fireBehavior = GetComponent<FireProjectile>();
        weaponManager = GetComponent<WeaponManager>();
        // Needs an active object named GameManager in the scene: GameObject.Find returns null
        // otherwise, and this line then throws.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    //Enables or disables the listed scripts
    protected virtual void ToggleScripts(bool value) {
        foreach(MonoBehaviour script in dissableScripts) {
            script.enabled = value;
        }
    }

    //Should be overriden, when collision detected
    virtual protected void OnCollisionEnter2D(Collision2D collision) {}

    //Should be overriden, when collision ends
    virtual protected void OnCollisionExit2D(Collision2D collision) {}

    public virtual void OnReset() {}
}
