/*
 * Each frame, once buttonClickDelay seconds have passed since the last UI hit, turns the touches
 * gathered by TouchInputManager into button clicks or shots. Any touch landing on a 2D collider
 * sends that object a "Clicked" message. A hit on a collider tagged "UI" restarts the delay and
 * blocks firing for the frame. Otherwise, unless paused, each touch may fire the current weapon
 * through FireProjectile, with a launch vector scaled to the weapon's power.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public GameObject playerObject;
    public GameObject quitConfirmationPanel;
    public ButtonClickListener buttonClickListener;
    public float buttonClickDelay;
    private float delayCounter;

    private TouchInputManager touchInputManager;
    private WeaponManager weaponManager;
    private FireProjectile fireBehavior;

    private bool UIElementClicked;

    private bool paused;
    

    private void Awake()
    {
        touchInputManager = GetComponent<TouchInputManager>();
        weaponManager = playerObject.GetComponent<WeaponManager>();
        fireBehavior = playerObject.GetComponent<FireProjectile>();
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        // While the quit panel is open, input is ignored and the delay counter does not advance.
        if (quitConfirmationPanel.activeSelf)
        {
            return;
        }

        delayCounter += Time.deltaTime;

        if (delayCounter < buttonClickDelay)
        {
            return;
        }

        // Reset every frame; CheckButtonsForTouch sets it on the first UI hit and then skips the
        // remaining touches.
        UIElementClicked = false;
        
        //check buttons with touches
        foreach (Touch touch in touchInputManager.touches)
        {
            CheckButtonsForTouch(touch);
        }

        if (!UIElementClicked && !paused)
        {
            foreach (Touch touch in touchInputManager.touches)
            {
                Fire(touch);
            }
        }
    }

    private void CheckButtonsForTouch(Touch touch)
    {
        if (!UIElementClicked)
        {
			// Only touches that begin or stay still can press buttons; a moving finger cannot.
			if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
			{
				Vector3 worldPosition = Camera.main.ScreenToWorldPoint(new Vector2(touch.position.x, touch.position.y));
				Vector2 touchPos = new Vector2(worldPosition.x, worldPosition.y);
				
				
				Collider2D collider = Physics2D.OverlapPoint(touchPos);
				
				if (collider != null)
				{
					// Colliders without the "UI" tag still get the Clicked message below but do
					// not block firing.
					if (collider.transform.gameObject.tag == "UI") {
                        UIElementClicked = true;
                        delayCounter = 0f;
                    }

					Debug.Log(collider.transform.gameObject.name);
					// DontRequireReceiver lets objects without a Clicked method be hit without an
					// error.
					collider.transform.gameObject.SendMessage("Clicked", SendMessageOptions.DontRequireReceiver);
				}
			}
        }
	}
	
	/// <summary>
	/// Began fires once; for automated weapons, Moved and Stationary touches call releaseShot again
	/// every frame while held.
	/// </summary>
	private void Fire(Touch touch) {
        if (touch.phase == TouchPhase.Began)
        {
            releaseShot(CalculateInitVector(touch.position));
        }
        else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            if (weaponManager.GetCurrentWeapon().automated)
            {
                releaseShot(CalculateInitVector(touch.position));
            }
        }
    }

    /// <summary>
    /// Points from the player to the touch and divides both components by
    /// CalculatePower(result)/weapon.power; e.g. a ratio of 4/8 = 0.5 doubles the vector while
    /// keeping its direction.
    /// </summary>
    private Vector2 CalculateInitVector(Vector2 rawTouchPos)
    {
        Vector2 result = Vector2.zero;
        Vector3 touchPos = Camera.main.ScreenToWorldPoint(rawTouchPos);
        float deltaX = touchPos.x - playerObject.transform.position.x;
        float deltaY = touchPos.y - playerObject.transform.position.y;
        result = new Vector2(deltaX, deltaY);
        Weapon weapon = weaponManager.GetCurrentWeapon();
        float normalizeRatio = CalculatorUtil.CalculatePower(result) / weapon.power;
        result.x = result.x / normalizeRatio;
        result.y = result.y / normalizeRatio;
        return result;
    }

    private void releaseShot(Vector2 initSpeed)
    {
        fireBehavior.Fire(initSpeed);
    }

    public void OnPauseGame()
    {
        paused = true;
    }
    
    public void OnResumeGame()
    {
        paused = false;
    }
}
