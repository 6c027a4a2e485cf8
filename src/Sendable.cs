/*
 * Base class whose virtual OnSend does nothing until a subclass overrides it.
 */
using UnityEngine;

public class Sendable : AbstractBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {
    }

    public virtual void OnSend()
    {

    }
}
