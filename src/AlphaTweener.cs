/*
 * Fades the alpha of a SpriteRenderer or a UI Image, chosen by isSprite. It runs either one way
 * from start to end, or, after the parameterless Play, up to intensity and back down to zero.
 * Update advances the shared time each frame and writes a cached color whose RGB is read once in
 * Awake, so only alpha changes. ResetTween is hooked to the game's play and end events; it hides
 * the target and halts any tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaTweener : Tweener
{
    [Range(0, 1)]
    public float intensity;
    public bool isSprite;
    bool pingpong;
    bool ping;

    Image image;
    SpriteRenderer spriteRenderer;
    
    Color color;

    void Awake()
    {        
        // Both game events clear the fade, so a flash left partway through does not carry into the
        // next round.
        GameManager.instance.GamePlayed += ResetTween;
        GameManager.instance.GameEnded += ResetTween;

        if(isSprite)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            color = spriteRenderer.color;
        }
        else
        {
            image = GetComponent<Image>();
            color = image.color;
        }
    }

    void Update()
    {
        if(tweening)
        {
            if(pingpong)
            {
                if(ping)
                {
                    time += Time.deltaTime;
                }
                else
                {                    
                    time -= Time.deltaTime;
                }
                
                // Mathf.Lerp clamps Progress to 0..1, so time that overshoots duration still
                // yields at most intensity.
                color.a = Mathf.Lerp(0, intensity, Progress);
                if(isSprite)
                {
                    spriteRenderer.color = color;
                }
                else
                {
                    image.color = color;
                }

                if(ping)
                {
                    // Snapping time to duration starts the fall from full intensity. With duration
                    // 0.5 and intensity 0.8, alpha rises to 0.8 in 0.5 s, then takes another 0.5 s
                    // back to 0.
                    if(Progress >= 1)
                    {
                        time = duration;
                        ping = false;
                    }
                }
                else
                {
                    if(Progress <= 0)
                    {                        
                        tweening = false;
                        FinishedTweening?.Invoke();
                    }
                }
                
            }
            else
            {
                // time is advanced before the lerp, so the frame where time crosses duration
                // writes end exactly through the clamped Lerp, and the next frame stops.
                if(Progress < 1)
                {
                    time += Time.deltaTime;
                    color.a = Mathf.Lerp(start, end, Progress);
                    
                    if(isSprite)
                    {
                        spriteRenderer.color = color;
                    }
                    else
                    {
                        image.color = color;
                    }                    
                }
                else
                {
                    tweening = false;
                    FinishedTweening?.Invoke();
                }
            }
        }
    }

    /// <summary>
    /// Starts the up-and-down flash from zero, ignoring start and end and using intensity as the
    /// peak.
    /// </summary>
    public void Play()
    {
        time = 0;
        tweening = true;
        pingpong = true;
        ping = true;
    }

    void ResetTween()
    {
        color.a = 0;

        if(!isSprite)
        {
            image.color = color;
        }
        else
        {
            spriteRenderer.color = color;
        }

        tweening = false;
    }
}
