/*
 * Persists progress and settings in PlayerPrefs under key names taken from a SaveSettings_SO
 * asset. Load runs on GameManager's GameStarted event, writes the values into GameManager,
 * UnlockablesManager and AudioManager, then raises DatasLoaded so that subscribers can apply them.
 * Save stores the scores and the picked knife, and SaveSettings stores volumes and vibration. Both
 * run on quit and both raise DatasSaved.
 */
using UnityEngine;

public class SaveManager : Singleton<SaveManager>
{
    public SaveSettings_SO saveSettings;

    public delegate void SaveAction();

    public event SaveAction DatasSaved;
    public event SaveAction DatasLoaded;

    void Awake()
    {
        Singleton<GameManager>.instance.GameStarted += Load;
    }

    private void OnApplicationQuit()
    {
        Save();
        SaveSettings();
    }

    private void OnApplicationPause(bool pause)
    {
    }

    private void OnApplicationFocus(bool focus)
    {
    }

    public void Save()
    {
        PlayerPrefs.SetFloat(saveSettings.BestScoreKey, Singleton<GameManager>.instance.BestScore);
        PlayerPrefs.SetInt(saveSettings.BestComboKey, Singleton<GameManager>.instance.BestCombo);
        PlayerPrefs.SetFloat(saveSettings.TotalScoreKey, Singleton<GameManager>.instance.TotalScore);
        PlayerPrefs.SetInt(saveSettings.PickedKnifeIDKey, Singleton<UnlockablesManager>.instance.PickedKnifeTypeID);

        DatasSaved?.Invoke();
    }

    public void SaveSettings()
    {
        PlayerPrefs.SetFloat(saveSettings.MusicVolumeKey, Singleton<AudioManager>.instance.MusicVolume);
        PlayerPrefs.SetFloat(saveSettings.EffectsVolumeKey, Singleton<AudioManager>.instance.EffectsVolume);
        PlayerPrefs.SetInt(saveSettings.VibrationOnKey, Singleton<GameManager>.instance.vibrationActive);

        DatasSaved?.Invoke();
    }

    public void Load()
    {
        // Missing progress keys read as 0.
        Singleton<GameManager>.instance.BestScore = PlayerPrefs.GetFloat(saveSettings.BestScoreKey);
        Singleton<GameManager>.instance.TotalScore = PlayerPrefs.GetFloat(saveSettings.TotalScoreKey);
        Singleton<GameManager>.instance.BestCombo = PlayerPrefs.GetInt(saveSettings.BestComboKey);
        Singleton<UnlockablesManager>.instance.PickedKnifeTypeID = PlayerPrefs.GetInt(saveSettings.PickedKnifeIDKey);

        // Settings default to 1, meaning full volume and vibration on, when never saved.
        Singleton<AudioManager>.instance.MusicVolume = PlayerPrefs.GetFloat(saveSettings.MusicVolumeKey, 1);
        Singleton<AudioManager>.instance.EffectsVolume = PlayerPrefs.GetFloat(saveSettings.EffectsVolumeKey, 1);
        Singleton<GameManager>.instance.vibrationActive = PlayerPrefs.GetInt(saveSettings.VibrationOnKey, 1);

        DatasLoaded?.Invoke();
    }
}
