/*
 * Its only code is an OnDestroy handler that calls Destroy on its own GameObject.
 */
using UnityEngine;

public class DustEffect : MonoBehaviour
{
    private void OnDestroy()
    {
        Destroy(gameObject);
    }
}
