/*
 * Receives pinch values through onValueTrigger rather than onTrigger.
 */
using UnityEngine;

public class PinchListener : InputListenerComponent
{
    [Header("Only use On Value Trigger")]
    public ValueEvent onValueTrigger;
}
