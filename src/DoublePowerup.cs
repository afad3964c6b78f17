/*
 * Powerup whose activation adds scoreValue to the score, on top of the normal score Knife.Juggle
 * gives for a valid tap.
 */
using UnityEngine;

public class DoublePowerup : Powerup
{
    [Header("Double knife specifics")]
    public int scoreValue;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void Activate()
    {
        Singleton<GameManager>.instance.IncreaseScore(scoreValue);
    }
}
