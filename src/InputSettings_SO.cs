/*
 * Gesture tuning values: tap-on-release mode, long- and double-tap windows, swipe-on-release mode
 * and swipe velocity threshold.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Settings/Input Settings")]
public class InputSettings_SO : ScriptableObject
{
    [Header("Tap")]
    public bool tapOnRelease;
    public float longTapTimeframe;
    public float doubleTapTimeframe;

    [Space(5)]
    [Header("Swipe")]
    public bool swipeOnRelease;
    public float swipeThreshold;
}
