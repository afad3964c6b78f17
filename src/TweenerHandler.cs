/*
 * Gives other scripts lazy access to the fade and move tweeners on this same object, fetching each
 * with GetComponent on first use and caching it.
 */
using UnityEngine;

public class TweenerHandler : MonoBehaviour
{
    protected AlphaTweener m_AlphaTweener;
    public AlphaTweener AlphaTweener 
    { 
        get
        {
            // If no such component exists, the getter returns null and searches again on every
            // access.
            if(m_AlphaTweener == null)
            {
                m_AlphaTweener = GetComponent<AlphaTweener>();
            }
            return m_AlphaTweener;
        }
    }

    protected PositionTweener m_PositionTweener;
    public PositionTweener PositionTweener 
    {
        get
        {
            if(m_PositionTweener == null)
            {
                m_PositionTweener = GetComponent<PositionTweener>();
            }
            return m_PositionTweener; 
        }
    }
}
