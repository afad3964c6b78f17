/*
 * Frame-driven timer that advances only when Expired is read, adding Time.deltaTime per read, so
 * it must be polled once per frame while active.
 */
using UnityEngine;

public class CustomTimer
{
    float duration;
    float m_Elapsed;

    bool looping;
    bool m_Active;

    public bool Active { get => m_Active; set => m_Active = value; }

    public float Progress
    {
        get => m_Elapsed / duration;
    }

    public bool Expired
    {
        get
        {
            if(Active)
            {
                // On the expiring read no time is added. A looping timer keeps the overshoot, so
                // duration 2 and elapsed 2.03 become 0.03, while a one-shot timer resets and
                // deactivates.
                if(m_Elapsed >= duration)
                {
                    if(looping)
                    {
                        m_Elapsed -= duration;
                    }
                    else
                    {
                        Stop();
                    }
                    return true;
                }
                else
                {
                    m_Elapsed += Time.deltaTime;
                }
            }
            return false;
        }
    }

    public CustomTimer(float duration, bool looping = false)
    {
        this.duration = duration;
        this.looping = looping;
    }

    /// <summary>
    /// Start does not clear elapsed time; only Stop does.
    /// </summary>
    public void Start()
    { 
        Active = true;
    }

    public void Stop()
    {
        m_Elapsed = 0;
        Active = false;
    }
}
