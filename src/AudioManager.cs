/*
 * Plays named clips through pooled audio source objects and keeps every handed-out controller in a
 * list so that pause, resume, stop and volume changes can reach them all. Awake builds the
 * name-to-clip dictionary from the serialized list. It also hooks the game's pause, resume and
 * menu events and the save loader's event, which reapplies volumes once saved settings arrive.
 * Volume is chosen per clip from its name: a first underscore-separated part of "BGM" means
 * MusicVolume, anything else EffectsVolume.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    [Range(0f, 1f)] public float MusicVolume = 1f;
    [Range(0f, 1f)] public float EffectsVolume = 1f;

    [SerializeField] private List<AudioClipInfo_SO> clipInfos = new List<AudioClipInfo_SO>();
    /// <summary>
    /// Filled in Awake; a duplicate clipName in clipInfos makes Dictionary.Add throw.
    /// </summary>
    private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Holds each controller from PlayAt until Stop removes it; the pause, resume and volume loops
    /// walk this list.
    /// </summary>
    private List<AudioSourceController> activeControllers = new List<AudioSourceController>();

    void Awake()
    {
        Singleton<GameManager>.instance.GamePaused += PauseAll;
        Singleton<GameManager>.instance.GameResumed += ResumeAll;
        Singleton<GameManager>.instance.GameMenu += ResumeAll;

        Singleton<SaveManager>.instance.DatasLoaded += () => { ChangeVolume(); };

        for (int i = 0; i < clipInfos.Count; i++)
        {
            audioClips.Add(clipInfos[i].clipName, clipInfos[i].clip);
        }
    }

    public AudioSourceController Play(string clipName, bool looping)
    {
        AudioSourceController controller = PlayAt(clipName, looping, null);

        // PlayAt always sets a full 3D blend, so this resets it to 2D for non-positional playback.
        controller.source.spatialBlend = 0;

        return controller;
    }

    public AudioSourceController PlayAt(string clipName, bool looping, Vector3? playPos)
    {
        // A null playPos leaves the pooled object at its current position.
        AudioSourceController controller = Singleton<PoolManager>.instance.Spawn("Audio Source Controller", playPos).GetComponent<AudioSourceController>();
        activeControllers.Add(controller);

        AudioSource source = controller.source;
        // Throws KeyNotFoundException if clipName was not registered in Awake.
        source.clip = audioClips[clipName];
        controller.clipName = clipName;
        source.loop = looping;
        source.volume = ClipVolume(clipName);
        source.spatialBlend = 1;
        source.Play();

        return controller;
    }

    public void Pause(AudioSourceController controller)
    {
        controller.source.Pause();
        controller.Paused = true;
    }

    public void PauseAll()
    {
        for (int i = 0; i < activeControllers.Count; i++)
        {
            Pause(activeControllers[i]);
        }
    }

    public void Resume(AudioSourceController controller)
    {
        controller.source.UnPause();
        controller.Paused = false;
    }

    public void ResumeAll()
    {
        for (int i = 0; i < activeControllers.Count; i++)
        {
            Resume(activeControllers[i]);
        }
    }

    public void Stop(AudioSourceController controller)
    {
        // Unpausing first clears the Paused flag before the controller goes back to the pool for
        // reuse.
        if (controller.Paused)
        {
            Resume(controller);
        }
        controller.source.clip = null;
        activeControllers.Remove(controller);
        Singleton<PoolManager>.instance.Despawn("Audio Source Controller", controller.gameObject);
    }

    public void StopAll()
    {
        // Stop removes the controller from the list, so this keeps taking index 0 until the list
        // is empty.
        while (activeControllers.Count > 0)
        {
            Stop(activeControllers[0]);
        }
    }

    public void ChangeVolume()
    {
        for (int i = 0; i < activeControllers.Count; i++)
        {
            activeControllers[i].source.volume = ClipVolume(activeControllers[i].clipName);
        }
    }

    private float ClipVolume(string clipName)
    {
        if (ClipIsMusic(clipName))
        {
            return MusicVolume;
        }
        return EffectsVolume;
    }

    private bool ClipIsMusic(string clipName)
    {
        // For example, "BGM_MainMenu" splits to "BGM", which is music; "Hit" has no underscore, so
        // the whole name is compared and it counts as an effect.
        if (clipName.Split('_')[0] == "BGM")
        {
            return true;
        }
        return false;
    }
}
