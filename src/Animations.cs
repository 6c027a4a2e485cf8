/*
 * Holds a state key name and three integer state codes, for idle, walking and flying, shared as
 * static constants.
 */
using UnityEngine;

public class Animations : MonoBehaviour
{
    public static readonly string ANIMSTATE_KEY = "AnimState";
    public static readonly int IDLE = 0;
    public static readonly int WALKING = 1;
    public static readonly int FLYING = 2;
}
