/*
 * Editor-creatable asset holding three float tuning values for after-image effects.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Settings/After Image Settings")]
public class AfterImageSettings_SO : ScriptableObject
{
    public float imageDuration;
    public float imageOpacity;
    public float spawnTime;
}
