/*
 * Thin wrappers over Object.Instantiate and Object.Destroy; Instantiate keeps the prefab's own
 * rotation.
 */
using UnityEngine;

public static class GameObjectUtil
{
    public static GameObject Instantiate(GameObject prefab, Vector3 position)
    {
        return Object.Instantiate(prefab, position, prefab.transform.rotation);
    }

    public static void Destroy(GameObject gameObject)
    {
        Object.Destroy(gameObject);
    }
}
