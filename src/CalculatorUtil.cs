/*
 * Vector helpers that work in degrees: the length of a vector, a counter-clockwise rotation, and
 * the direction angle of a velocity, which takes its sine from that length.
 */
using UnityEngine;

public static class CalculatorUtil
{
    // Length of the vector: (3, 4) gives 5
    public static float CalculatePower(Vector2 vector)
    {
        return Mathf.Sqrt(vector.x * vector.x + vector.y * vector.y);
    }

    // Turns the vector counter-clockwise by the given degrees
    public static Vector2 RotateVectorByDegree(Vector2 vector, float degree)
    {
        float sin = Mathf.Sin(degree * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degree * Mathf.Deg2Rad);
        return new Vector2(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos);
    }

    /// <summary>
    /// Gives degrees from -90 to 270 by mirroring the arcsine across 90 when x is negative, so (-3,
    /// 4) gives 180 - 53.13 = 126.87. When either component is zero, the sine stays 0, so the
    /// result is 0, or 180 if x is negative.
    /// </summary>
    public static float GetAngleByVelocity(Vector2 velocity)
    {
        float sine = 0f;

        if (velocity.x != 0f && velocity.y != 0f)
        {
            sine = velocity.y / CalculatePower(velocity);
        }


        float angle = Mathf.Asin(sine) * 180 / Mathf.PI;

        if (velocity.x < 0f)
        {
            angle = 180 - angle;

        }

        return angle;

    }
}
