using UnityEngine;

public class Collectable : MonoBehaviour
{
    public string targetTag = "Projectile";

    //Triggers if a target hits it
    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == targetTag)
        {
            OnCollect(target.gameObject);
            OnDestroy();
        }

    }

    //Action to perform when collected, should be overrided
    virtual protected void OnCollect(GameObject target)
    {
    }

    //When the particle has expired, should be overrided
    virtual protected void OnDestroy()
    {
        Destroy(gameObject);
    }
}
