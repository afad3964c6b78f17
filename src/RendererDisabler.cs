/*
 * Hides this object's sprite at startup while leaving the object itself active.
 */
using UnityEngine;

public class RendererDisabler : MonoBehaviour
{
    void Awake()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
