/*
 * PlayerPrefs key names for SaveManager: three for settings and four for progress values.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Settings/Save Settings")]
public class SaveSettings_SO : ScriptableObject
{
    public string MusicVolumeKey;
    public string EffectsVolumeKey;
    public string VibrationOnKey;
    public string BestScoreKey;
    public string TotalScoreKey;
    public string BestComboKey;
    public string PickedKnifeIDKey;
}
