/*
 * In-game page that keeps the score, health icons and background in step with game events and
 * flashes a damage panel when health drops. Both play and pause events call PausePage with true.
 * That shows the tap-to-play button, calls SetTimeScale with false and makes sure a knife is
 * waiting.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPagePlay : UIPage
{
    public AlphaTweener damageFeedbackPanel;
    public Image[] health;
    public Text scoreText;
    public SpriteRenderer gameBackground;
    public Button tapToPlayButton;

    void Awake()
    {
        // The flash fades from alpha 0.5 to 0 over the invulnerability time.
        GameManager.instance.HealthDecreased += () => damageFeedbackPanel.Play(0.5f, 0, 
        GameManager.instance.invulnerabilityTimeAfterTakingDamage);
        GameManager.instance.HealthDecreased += UpdateHealth;
        GameManager.instance.ScoreIncreased += UpdateScore;
        GameManager.instance.GamePlayed += UpdateAll;
        GameManager.instance.GamePaused += () => PausePage(true);
        GameManager.instance.GamePlayed += () => PausePage(true);
    }

    void Start()
    {
        damageFeedbackPanel.duration = GameManager.instance.invulnerabilityTimeAfterTakingDamage;
    }

    public void PausePage(bool paused)
    {
        tapToPlayButton.gameObject.SetActive(paused);
        GameManager.instance.SetTimeScale(!paused);

        // A knife is spawned only when none is active, so repeated pauses do not pile them up.
        if(KnifeSpawner.instance.ActiveKnivesCount == 0)
        {
            KnifeSpawner.instance.SpawnKnife(false);
        }
    }

    void UpdateAll()
    {
        UpdateScore();
        UpdateHealth();
        gameBackground.sprite = UnlockablesManager.instance.CurrentKnife.backgroundSprite;
    }

    void UpdateScore()
    {
        scoreText.text = "" + GameManager.instance.Score;
    }

    void UpdateHealth()
    {
        for(int i = 0; i < health.Length; i++)
        {
            // Icon i stays on while i is below CurrentHealth; with 2 health and 3 icons, icons 0
            // and 1 show and icon 2 hides.
            if(i <= GameManager.instance.CurrentHealth - 1)
            {
                health[i].gameObject.SetActive(true);
            }
            else
            {
                health[i].gameObject.SetActive(false);
            }
        }
    }
}
