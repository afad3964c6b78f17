using UnityEngine;

public class CustomTimer
{
    float timer;
    float m_Timer;

    bool looping;
    bool m_Active;

    public bool Active { get => m_Active; set => m_Active = value; }

    public float Progress
    {
        get => m_Timer / timer;
    }

    /// <summary>
    /// Reading Expired advances the timer by one frame, so read it once per frame. Looping timers
    /// keep the overshoot; one-shot timers stop and reset.
    /// </summary>
    public bool Expired
    {
        get
        {
            if(Active)
            {
                if(m_Timer >= timer)
                {
                    if(looping)
                    {
                        m_Timer -= timer;
                    }
                    else
                    {
                        Stop();
                    }
                    return true;
                }
                else
                {
                    m_Timer += Time.deltaTime;
                }
            }
            return false;
        }
    }

    public CustomTimer(float timer, bool looping = false)
    {
        this.timer = timer;
        this.looping = looping;
    }

    public void Start()
    { 
        Active = true;
    }

    public void Stop()
    {
        m_Timer = 0;
        Active = false;
    }
}
