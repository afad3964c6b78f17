/*
 * Starts the background music when play begins and keeps the returned controller so the game-end
 * handler can stop that same playback.
 */
using UnityEngine;

public class AudioTest : MonoBehaviour
{
    AudioSourceController musicController;

    void Awake()
    {
        GameManager.instance.GamePlayed += PlayMusic;

        GameManager.instance.GameEnded += () => {AudioManager.instance.Stop(musicController);};
    }

    void PlayMusic()
    {
        musicController = AudioManager.instance.Play("BGM_Background", true);
    }
}
