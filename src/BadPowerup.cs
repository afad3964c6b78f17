/*
 * Powerup whose juggle is a penalty: it plays the woosh, costs one health and throws the knife
 * with its own angle and force. It never calls Knife.Juggle, so no tap check, sparks or score
 * apply.
 */
using System;
using UnityEngine;

public class BadPowerup : Powerup
{
    [Header("Bad Knife specifics")]
    [Range(0, 90)]
    public float juggleAngle;
    [Range(0, 90)]
    public float juggleForce;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void Juggle()
    {
        Singleton<AudioManager>.instance.Play("Woosh", false);
        Singleton<GameManager>.instance.DecreaseHealth();
        Throw(EulerToDirectionAngle(juggleAngle), juggleForce);
    }
}
