/*
 * Hands its AudioSource back to AudioManager once playback ends, checking every frame. Setting
 * Paused keeps a halted source from being stopped this way.
 */
using UnityEngine;

public class AudioSourceController : MonoBehaviour
{
    public bool Paused
    {
        get;

        set;
    }

    [HideInInspector]
    public string clipName;
    [HideInInspector]
    public AudioSource source;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (!Paused)
        {
            if (!source.isPlaying)
            {
                Singleton<AudioManager>.instance.Stop(this);
            }
        }
    }
}
