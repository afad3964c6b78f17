/*
 * Shared state for the fade and move tweeners: subclasses advance time in Update and read Progress
 * as time over duration, so 0.25 of 0.5 seconds gives 0.5.
 */
using UnityEngine;

public class Tweener : MonoBehaviour
{
    public float duration;
    protected float start;
    protected float end;
    protected bool tweening;
    protected float time;

    protected float Progress
    {
        get => time / duration;
    }

    public GameAction FinishedTweening;

    /// <summary>
    /// Play clears all FinishedTweening listeners, so subscribe only after calling it. duration
    /// must be non-zero for Progress to be finite.
    /// </summary>
    public virtual void Play(float start, float end, float duration)
    {
        FinishedTweening = null;
        time = 0;
        this.start = start;
        this.end = end;
        this.duration = duration;
        tweening = true; 
    }
}
