/*
 * Knife subtype that activates on juggle and can have a lifetime. With hasLifetime, the timer made
 * in Awake starts on each Init. Past lifetimePercentToBeginFading of the lifetime, the sprite's
 * alpha falls linearly to zero, and expiry despawns the powerup. A consumable activates once per
 * spawn, and falling despawns it without costing health.
 */
using UnityEngine;

public class Powerup : Knife
{
    public PowerupInfo_SO infos;

    [Header("Stats")]
    public bool hasLifetime;
    public bool isConsumable;

    [Header("Ignore these if it has no lifetime")]
    public float lifetime;
    [Range(0f, 1f)]
    public float lifetimePercentToBeginFading;
    protected bool fading;
    protected Color targetColor;
    protected Color originalColor;

    protected bool activated;

    protected CustomTimer lifetimeTimer;

    protected override void Awake()
    {
        base.Awake();

        // hasLifetime is read only here, so setting it later leaves no timer to use.
        if (hasLifetime)
        {
            originalColor = renderer.color;
            targetColor = originalColor;
            lifetimeTimer = new CustomTimer(lifetime, false);
        }
    }

    protected override void Update()
    {
        base.Update();

        if (hasLifetime)
        {
            // The frame that starts fading only sets the flag; alpha starts changing on the next
            // frame.
            if (!fading && lifetimeTimer.Progress >= lifetimePercentToBeginFading)
            {
                fading = true;
            }
            else if (fading)
            {
                // Remaps the rest of the lifetime to 0–1. Example: fading starts at 0.5, so
                // progress 0.75 gives 0.5 and alpha 0.5.
                float fadeProgress = Mathf.Lerp(0f, 1f, (lifetimeTimer.Progress - lifetimePercentToBeginFading) / (1f - lifetimePercentToBeginFading));
                targetColor.a = Mathf.Lerp(1f, 0f, fadeProgress);
                renderer.color = targetColor;
            }

            if (lifetimeTimer.Expired)
            {
                ExpireLifetime();
            }
        }
    }

    public override void Init()
    {
        base.Init();

        if (hasLifetime)
        {
            renderer.color = originalColor;
            targetColor = renderer.color;
            fading = false;
            lifetimeTimer.Start();
        }

        if (isConsumable)
        {
            activated = false;
        }
    }

    public override void Juggle()
    {
        // Activation runs before, and regardless of, the tap check inside Knife.Juggle.
        if (!isConsumable || (isConsumable && !activated))
        {
            Activate();
        }
        base.Juggle();
    }

    protected override void Fall()
    {
        // Overrides Knife.Fall without calling it, so no health is lost and KnifeFell isn't
        // raised.
        Singleton<KnifeSpawner>.instance.DespawnKnife(this, true);
    }

    protected virtual void ExpireLifetime()
    {
        Singleton<KnifeSpawner>.instance.DespawnKnife(this, true);
    }

    protected virtual void Activate()
    {
        if (isConsumable)
        {
            activated = true;
        }
    }
}
