/*
 * Rebuilds the touches list every frame from the device touches. While the left mouse button is
 * held, it also adds one synthetic touch built with TouchCreator, so mouse input follows the same
 * touch path. The list is created in Start and stays null before then.
 */
using UnityEngine;
using System.Collections;

public class TouchInputManager : MonoBehaviour
{
    public GameObject playerObject;
    public ArrayList touches = null;

    private Vector3 lastMousePosition = Vector2.zero;

    // Use this for initialization
    private void Awake()
    {
        
    }
    
    private void Start()
    {
        touches = new ArrayList();
    }

    // Update is called once per frame
    void Update()
    {
        touches.Clear();
        HandleInputs();
    }

    private void HandleInputs()
    {
        foreach (Touch t in Input.touches)
            touches.Add(t);
        
        if (Input.GetMouseButton(0))
        {
            TouchCreator touch = new TouchCreator();
            touch.fingerId = 10;
            touch.position = Input.mousePosition;
            touch.deltaTime = Time.deltaTime;
            touch.deltaPosition = (Vector2)Input.mousePosition - (Vector2)lastMousePosition;
            // Began on the press frame; otherwise Moved only if the squared mouse delta exceeds 1,
            // so a 1-pixel step (1) stays Stationary while a (1,1) step (2) is Moved.
            touch.phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : touch.deltaPosition.sqrMagnitude > 1f ? TouchPhase.Moved : TouchPhase.Stationary;
            touch.tapCount = 1;
            
            // Updated only while the button is held, so the delta on a Began frame is measured
            // from where the mouse was at the last held frame.
            lastMousePosition = Input.mousePosition;
            
            touches.Add(touch.Create());
            
        }
    }
}
