/*
 * Receives the swipe direction as an int through onDirectionalTrigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwipeListener : InputListenerComponent
{
    [Header("Only use On Directional Trigger")]
    public DirectionalEvent onDirectionalTrigger;
}
