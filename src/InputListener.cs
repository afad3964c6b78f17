/*
 * Holds the input settings asset shared by the listener components on the same object.
 */
using UnityEngine;

public class InputListener : MonoBehaviour
{
    public InputSettings_SO inputSettings;
}
