/*
 * Moves, spins and scores a juggled knife with hand-rolled physics instead of the Rigidbody. Each
 * frame, Update checks where the knife sits relative to the screen, applies gravity to the
 * velocity and moves, then spins the sprite; every step is scaled by GameManager.knivesTimeScale.
 * KnifeSpawner calls Init after taking the knife from the pool, and a valid juggle rethrows it.
 * Above the screen it shows a pooled indicator; dropping below the screen despawns it, costs
 * health and raises KnifeFell.
 */
using System.Collections.Generic;
using UnityEngine;

public class Knife : MonoBehaviour
{
    public enum KnifeType
    {
        Regular,
        Bad,
        Double,
        Slow
    }

    /// <summary>
    /// Raised after a fall; AfterImageHandler listens to it to clear its copies.
    /// </summary>
    public GameAction KnifeFell;

    public KnifeType type;
    public KnivesSettings_SO settings;

    /// <summary>
    /// Units per second. ApplyForce sets it outright, so each throw replaces the previous motion
    /// instead of adding to it.
    /// </summary>
    protected Vector2 velocity = new Vector2(0, 0);

    /// <summary>
    /// The sign sets the spin direction, which Throw chooses from the knife's side of the screen.
    /// </summary>
    protected float rotationSpeed;

    protected InputManager.Directions lastJuggleDirection;

    protected Rigidbody rigidbody;
    protected SpriteRenderer renderer;

    /// <summary>
    /// Spark particles in spawn order. Each one is despawned after the same one-second delay, so
    /// dequeuing the oldest always matches.
    /// </summary>
    protected Queue<GameObject> tapParticles = new Queue<GameObject>();

    protected KnifePositionIndicator positionIndicator;

    protected Vector2 ViewportCoords
    {
        get
        {
            return Camera.main.WorldToViewportPoint(transform.position);
        }
    }

    /// <summary>
    /// Viewport y above 1 or below 0 wins over x; otherwise the screen splits at x = 0.5. Example:
    /// (0.7, 1.2) is Up and (0.3, 0.4) is Left.
    /// </summary>
    protected InputManager.Directions ScreenPosition
    {
        get
        {
            Vector2 viewportCoords = ViewportCoords;

            if (viewportCoords.y > 1)
            {
                return InputManager.Directions.Up;
            }
            else if (viewportCoords.y < 0)
            {
                return InputManager.Directions.Down;
            }
            else
            {
                if (viewportCoords.x < 0.5f)
                {
                    return InputManager.Directions.Left;
                }
                else
                {
                    return InputManager.Directions.Right;
                }
            }
        }
    }

    protected virtual void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
        renderer = GetComponentInChildren<SpriteRenderer>();
    }

    protected virtual void Update()
    {
        CheckPosition();
        ApplyPhysics();
        Rotate();
    }

    public virtual void Init()
    {
        InitSprite();
        // Only the sprite child gets the random start angle, so the root transform's axes used for
        // movement stay unrotated.
        renderer.transform.Rotate(Vector3.forward * Random.Range(0f, 360f));

        Throw(EulerToDirectionAngle(settings.spawnThrowAngle), settings.spawnThrowForce);
    }

    protected virtual void InitSprite()
    {
        switch (type)
        {
            case KnifeType.Regular:
                {
                    renderer.sprite = Singleton<UnlockablesManager>.instance.CurrentKnife.knifeSprite;
                    break;
                }

            case KnifeType.Bad:
                {
                    renderer.sprite = Singleton<UnlockablesManager>.instance.CurrentKnife.badKnifeSprite;
                    break;
                }

            case KnifeType.Double:
                {
                    renderer.sprite = Singleton<UnlockablesManager>.instance.CurrentKnife.doubleKnifeSprite;
                    break;
                }

            case KnifeType.Slow:
                {
                    renderer.sprite = Singleton<UnlockablesManager>.instance.CurrentKnife.slowKnifeSprite;
                    break;
                }
        }
    }

    public virtual void Juggle()
    {
        // if touch position is within an inputListener with a Tap behaviour, juggle
        if (Singleton<PlayerInput>.instance.ValidJuggleTap(ViewportCoords))
        {
            Singleton<AudioManager>.instance.Play("Woosh", false);

            // Spawn Particle effect
            GameObject tapParticle = Singleton<PoolManager>.instance.Spawn("Sparks Particle", transform.position);
            tapParticles.Enqueue(tapParticle);
            // Stop before Play restarts a pooled system that may still be running.
            tapParticle.GetComponent<ParticleSystem>().Stop();
            tapParticle.GetComponent<ParticleSystem>().Play();
            // Invoke looks the method up by name, so renaming DespawnTapParticle silently breaks
            // this.
            Invoke("DespawnTapParticle", 1f);

            Throw(EulerToDirectionAngle(settings.juggleAngle), settings.juggleForce);
            Singleton<GameManager>.instance.IncreaseScore();
        }
    }

    protected virtual void Throw(Vector2 angle, float force)
    {
        ApplyForce(angle * force);
        // Knives on the left half get a negative spin; all other positions get a positive one.
        if (ScreenPosition == InputManager.Directions.Left)
        {
            rotationSpeed = -Mathf.Abs(settings.rotationSpeed);
        }
        else
        {
            rotationSpeed = Mathf.Abs(settings.rotationSpeed);
        }
    }

    protected virtual void Rotate()
    {
        // Spin grows with vertical speed and is floored at minRotSpeed while keeping its sign.
        // Example: rotationSpeed 200, |velocity.y| 2 and modifier 0.1 give 40; with minRotSpeed 60
        // it becomes 60. A product of exactly 0 becomes +minRotSpeed.
        float rotModifier = Mathf.Abs(velocity.y) * settings.rotationModifierByVelocity;
        float rotSpeed = rotationSpeed * rotModifier;
        if (Mathf.Abs(rotSpeed) <= settings.minRotSpeed)
        {
            if (rotSpeed < 0)
            {
                rotSpeed = -settings.minRotSpeed;
            }
            else
            {
                rotSpeed = settings.minRotSpeed;
            }
        }

        renderer.transform.Rotate(Vector3.forward * Time.deltaTime * rotSpeed * Singleton<GameManager>.instance.knivesTimeScale);
    }

    protected virtual void CheckPosition()
    {
        // Runs before ApplyPhysics each frame, so the position is judged from the previous frame's
        // move.
        switch (ScreenPosition)
        {
            case InputManager.Directions.Up:
            {
                // only spawn indicator if outside screen
                SetPositionIndicator(true);
                break;
            }

            case InputManager.Directions.Down:
            {
                // despawn itself
                Fall();
                break;
            }

            // Left and Right both mean the knife is within the screen vertically.
            default:
            {
                // despawn indicator if not above or below screen
                if (positionIndicator != null)
                {
                    SetPositionIndicator(false);
                }
                break;
            }
        }
    }

    public virtual void SetPositionIndicator(bool active)
    {
        if (active)
        {
            if (positionIndicator == null)
            {
                // spawn indicator
                positionIndicator = Singleton<PoolManager>.instance.Spawn("Knife Indicator", Vector3.zero).GetComponent<KnifePositionIndicator>();
            }

            // update indicator pos
            positionIndicator.UpdateIndicator(ViewportCoords);
        }
        else
        {
            if (positionIndicator == null)
            {
                return;
            }

            // despawn indicator
            Singleton<PoolManager>.instance.Despawn("Knife Indicator", positionIndicator.gameObject);
            positionIndicator = null;
        }
    }

    protected virtual void Fall()
    {
        // The spawner drops the knife before health drops and the event fires, so listeners run
        // after it has left the active list.
        Singleton<KnifeSpawner>.instance.DespawnKnife(this, false);
        Singleton<GameManager>.instance.DecreaseHealth();
        KnifeFell?.Invoke();
    }

    protected Vector2 EulerToDirectionAngle(float euler)
    {
        // Maps 0–90 degrees from horizontal to vertical along a straight line, not a unit circle,
        // and mirrors x on the right half so throws point inward. Example: 30 gives (0.667, 0.333)
        // on the left and (-0.667, 0.333) on the right. The vector isn't normalized, so its length
        // varies with the angle.
        float xDirection = Mathf.Lerp(1f, 0f, euler / 90f);
        if (ScreenPosition == InputManager.Directions.Right)
        {
            xDirection = -xDirection;
        }

        float yDirection = Mathf.Lerp(0f, 1f, euler / 90f);

        return new Vector2(xDirection, yDirection);
    }

    protected void ApplyForce(Vector2 force)
    {
        velocity = force;
    }

    protected void ApplyPhysics()
    {
        // Gravity is applied first, then the knife moves with the updated velocity. Translate uses
        // the root's local axes.
        velocity.y -= Singleton<GameManager>.instance.gravity * Time.deltaTime * Singleton<GameManager>.instance.knivesTimeScale;

        transform.Translate(Vector3.up * velocity.y * Time.deltaTime * Singleton<GameManager>.instance.knivesTimeScale);
        transform.Translate(Vector3.right * velocity.x * Time.deltaTime * Singleton<GameManager>.instance.knivesTimeScale);
    }

    // Event Handlers
    protected void DespawnTapParticle()
    {
        Singleton<PoolManager>.instance.Despawn("Sparks Particle", tapParticles.Dequeue());
    }
}
