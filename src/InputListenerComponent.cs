/*
 * Base for gesture listeners: PlayerInput finds one under a touch and invokes its onTrigger.
 * RequireComponent keeps an InputListener beside it, and the Listener property fetches that
 * component on first use and caches it.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(InputListener))]
public class InputListenerComponent : MonoBehaviour
{
    public UnityEvent onTrigger;

    private InputListener m_listener;
    public InputListener Listener
    {
        get
        {
            if (m_listener == null)
            {
                m_listener = GetComponent<InputListener>();
            }
            return m_listener;
        }
    }
    public InputSettings_SO InputSettings => Listener.inputSettings;
}
