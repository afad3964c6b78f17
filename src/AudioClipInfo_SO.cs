/*
 * Asset pairing a lookup name with an audio clip; AudioManager registers clips by this name.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Audio Clip Info")]

public class AudioClipInfo_SO : ScriptableObject
{
    public string clipName;

    public AudioClip clip;
}
