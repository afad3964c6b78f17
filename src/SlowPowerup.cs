/*
 * Powerup that slows knives when activated and restores normal speed when it expires or falls. Its
 * shadow sprite is shown on each Init and hidden once the powerup is activated.
 */
using System;
using UnityEngine;

public class SlowPowerup : Powerup
{
    [Header("Slower specifics")]
    public SpriteRenderer shadowSprite;
    private Color color = Color.white;

    [Range(0f,1f)]
    public float slowRatio;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void Init()
    {
        base.Init();
        color.a = 1f;
        shadowSprite.color = color;
    }

    protected override void InitSprite()
    {
        base.InitSprite();
        shadowSprite.sprite = Singleton<UnlockablesManager>.instance.CurrentKnife.slowKnifeShadowSprite;
    }

    protected override void Activate()
    {
        // SlowTime(true) is called only when time isn't already slowed, but the knife time scale
        // is set on every activation.
        if(!Singleton<GameManager>.instance.TimeIsSlowed)
        {
            Singleton<GameManager>.instance.SlowTime(true);
        }
        // Example: slowRatio 0.25 gives knives 0.75 of normal speed.
        Singleton<GameManager>.instance.knivesTimeScale = 1f - slowRatio;

        color.a = 0f;
        shadowSprite.color = color;

        base.Activate();
    }

    protected override void ExpireLifetime()
    {
        // Restores normal time before the base method despawns the powerup.
        Singleton<GameManager>.instance.SlowTime(false);
        Singleton<GameManager>.instance.knivesTimeScale = 1f;
        base.ExpireLifetime();
    }

    protected override void Fall()
    {
        Singleton<GameManager>.instance.SlowTime(false);
        Singleton<GameManager>.instance.knivesTimeScale = 1f;
        base.Fall();
    }
}
