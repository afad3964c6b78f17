/*
 * Knife tuning: rotation speed, a velocity-based modifier and minimum, two throw angles limited to
 * 0–90, and the matching throw forces.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Knives/Settings", fileName = "Knives Settings")]
public class KnivesSettings_SO : ScriptableObject
{
    [Header("View")]
    public float rotationSpeed;
    public float rotationModifierByVelocity;
    public float minRotSpeed;

    [Header("Throwing angles")]
    [Range(0, 90)] public float spawnThrowAngle;
    [Range(0, 90)] public float juggleAngle;

    [Header("Throwing forces")]
    public float spawnThrowForce;
    public float juggleForce;
}
