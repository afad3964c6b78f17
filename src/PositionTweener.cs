/*
 * Moves the transform in a straight line from start to end over duration, driven by the time and
 * Progress it shares with Tweener.
 */
using UnityEngine;

public class PositionTweener : Tweener
{
    protected Vector2 startPos;
    protected Vector2 endPos;

    void Update()
    {
        if(tweening)
        {
            // Once Progress reaches 1 updates stop, but tweening stays true and FinishedTweening
            // is not raised.
            if(Progress < 1)
            {
                time += Time.deltaTime;
                
                // Assigning a Vector2 to position sets z to 0.
                transform.position = new Vector2(Mathf.Lerp(startPos.x, endPos.x, Progress),
                                                 Mathf.Lerp(startPos.y, endPos.y, Progress));
            }
        }
    }

    public void Play(Vector2 start, Vector2 end, float duration)
    {
        time = 0;
        startPos = start;
        endPos = end;
        this.duration = duration;
        tweening = true;
    }
}
