/*
 * Leaves fading copies of a knife's sprite behind it while time is slowed. GameManager's
 * TimeSlowed event turns spawning on and off. While spawning is on, Update takes a pooled "After
 * Image" each time the timer runs out, copies the sprite and rotation onto it and fades it out.
 * Each copy despawns itself when its fade ends, and every copy still listed is despawned when time
 * returns to normal or the parent Knife falls.
 */
using System.Collections.Generic;
using UnityEngine;

public class AfterImageHandler : MonoBehaviour
{
    protected SpriteRenderer spriteRenderer;
    public AfterImageSettings_SO settings;
    /// <summary>
    /// Tracks copies that are still fading so they can all be returned to the pool at once.
    /// </summary>
    private List<SpriteRenderer> activeAfterImages = new List<SpriteRenderer>();
    private CustomTimer timer;
    private bool active;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        timer = new CustomTimer(settings.spawnTime, false);
        Singleton<GameManager>.instance.TimeSlowed += OnTimeSlowed;
        GetComponentInParent<Knife>().KnifeFell += ResetImage;
    }

    private void Update()
    {
        if (active && timer.Expired)
        {
            // Stop then Start begins the next spawn interval after each copy.
            ShowImage();
            timer.Stop();
            timer.Start();
        }
    }

    private void OnTimeSlowed(bool slowed)
    {
        if (slowed)
        {
            InitImage();
        }
        else
        {
            ResetImage();
        }

        // Set after InitImage restarts the timer, so the first copy waits a full interval.
        active = slowed;
    }

    private void ShowImage()
    {
        SpriteRenderer afterImage = Singleton<PoolManager>.instance.Spawn("After Image", spriteRenderer.transform.position).GetComponent<SpriteRenderer>();
        AlphaTweener tweener = afterImage.GetComponent<AlphaTweener>();
        afterImage.sprite = spriteRenderer.sprite;
        afterImage.transform.eulerAngles = spriteRenderer.transform.eulerAngles;
        tweener.Play(settings.imageOpacity, 0f, settings.imageDuration);
        // The tween's end event is what returns this copy to the pool and drops it from the list.
        tweener.FinishedTweening += () => { ResetImage(afterImage); };
        activeAfterImages.Add(afterImage);
    }

    private void InitImage()
    {
        timer.Stop();
        timer.Start();
    }

    private void ResetImage(SpriteRenderer image)
    {
        Singleton<PoolManager>.instance.Despawn("After Image", image.gameObject);
        activeAfterImages.Remove(image);
    }

    private void ResetImage()
    {
        // Always removes index 0, so the loop ends once every listed copy is despawned.
        while (activeAfterImages.Count > 0)
        {
            Singleton<PoolManager>.instance.Despawn("After Image", activeAfterImages[0].gameObject);
            activeAfterImages.RemoveAt(0);
        }
    }
}
