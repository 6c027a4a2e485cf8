/*
 * Empty component; the Game scene gives one to InputManager.
 */
using UnityEngine;

public class ButtonClickListener : MonoBehaviour
{
}
