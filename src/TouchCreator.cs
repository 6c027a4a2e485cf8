using UnityEngine;

/// <summary>
/// Builds a Touch from its parts, for touches that do not come from the device.
/// </summary>
public class TouchCreator
{
    public int fingerId;
    public Vector2 position;
    public float deltaTime;
    public Vector2 deltaPosition;
    public TouchPhase phase;
    public int tapCount;

    public Touch Create()
    {
        return new Touch
        {
            fingerId = fingerId,
            position = position,
            deltaTime = deltaTime,
            deltaPosition = deltaPosition,
            phase = phase,
            tapCount = tapCount
        };
    }
}
