/*
 * Settings page that toggles music, effects and vibration and shows an "off" icon for each one
 * that is off. Its local values are copied from the audio and game managers once saved data has
 * loaded. Each toggle flips its value, writes it back and redraws the icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPageSettings : UIPage
{
    float musicVolume;
    float effectsVolume;
    int vibrationActive;
    
    [Space(5)]
    public Image musicOffImage;
    public Image effectsOffImage;
    public Image vibrateOffImage;

    void Awake()
    {
        // Reading the values waits for loaded data, so the icons reflect the saved settings rather
        // than the zero defaults of the fields.
        SaveManager.instance.DatasLoaded += () =>
        {
            musicVolume = AudioManager.instance.MusicVolume;
            effectsVolume = AudioManager.instance.EffectsVolume;
            vibrationActive = GameManager.instance.vibrationActive;
            UpdateButtons();
        };
    }

    //muzica... efecte speciale... vibratie
    public void UpdateButtons()
    {
        // Only an exact 0 counts as off, so a loaded volume such as 0.4 shows as on.
        if(musicVolume == 0)
        {
            musicOffImage.gameObject.SetActive(true);
        }
        else
        {
            musicOffImage.gameObject.SetActive(false);
        }

        if(effectsVolume == 0)
        {
            effectsOffImage.gameObject.SetActive(true);
        }
        else
        {
            effectsOffImage.gameObject.SetActive(false);
        }

        if(vibrationActive == 0)
        {
            vibrateOffImage.gameObject.SetActive(true);
        }
        else
        {
            vibrateOffImage.gameObject.SetActive(false);
        }
    }

    public void OnMusicActiveChange()
    {
        // Any value other than exactly 1 becomes 1, so a tap from 0.4 turns music fully on rather
        // than off.
        if(musicVolume == 1)
        {
            musicVolume = 0;
        }
        else
        {
            musicVolume = 1;
        }
        AudioManager.instance.MusicVolume = musicVolume;
        AudioManager.instance.ChangeVolume();
        UpdateButtons();
    }

    public void OnEffectsActiveChange()
    {
        // Same flip as music: only an exact 1 goes to 0.
        if(effectsVolume == 1)
        {
            effectsVolume = 0;
        }
        else
        {
            effectsVolume = 1;
        }
        AudioManager.instance.EffectsVolume = effectsVolume;
        AudioManager.instance.ChangeVolume();
        UpdateButtons();
    }

    public void OnVibrationActiveChange()
    {
        if(vibrationActive == 1)
        {
            vibrationActive = 0;
        }
        else
        {
            vibrationActive = 1;
        }
        // Vibration is kept on the game manager as an int flag of 0 or 1 rather than as a volume.
        GameManager.instance.vibrationActive = vibrationActive;
        UpdateButtons();
    }
}
