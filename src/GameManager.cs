/*
 * Central game state machine that holds the current state, score, health, combo and run timer, and
 * announces each transition through events that the audio, UI and save code subscribe to. Start
 * goes to the menu and then fires GameStarted, which triggers loading saved data. Play resets a
 * run, while Play(true) continues after a reward, keeping the score and granting one health point.
 * Pause stores the knife time scale and zeroes it, and SetTimeScale(true) restores it. Damage is
 * gated by an invulnerability timer, and reaching zero health ends the game and folds the score
 * into the totals.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    #region Game State

    public enum GameStates { Menu, Play, Pause, GameOver }

    public GameStates State { get; private set; }

    public delegate void GameStateChange();

    public event GameStateChange GameStarted;
    public event GameStateChange GameMenu;
    public event GameStateChange GamePlayed;
    public event GameStateChange GamePaused;
    public event GameStateChange GameResumed;
    public event GameStateChange GameEnded;

    #endregion

    #region Physics

    [Header("Physics settings")]
    public float gravity;

    /// <summary>
    /// Zero while paused or over; Play also sets it to 0 and leaves 1 in
    /// knivesTimeScaleBeforePausing for SetTimeScale(true) to restore.
    /// </summary>
    [HideInInspector] public float knivesTimeScale = 1;

    protected float knivesTimeScaleBeforePausing;

    #endregion

    #region Player

    [Header("Player settings")]
    public int maxHealth;
    public float invulnerabilityTimeAfterTakingDamage;

    protected CustomTimer invulnerabilityTimer;
    /// <summary>
    /// Score at the moment of a rewarded continue, so CheckBestScore adds only the points earned
    /// after it.
    /// </summary>
    protected float scoreBeforeContinue;

    public int CurrentHealth { get; set; }
    public int CurrentCombo { get; set; }
    public int BestCombo { get; set; }
    public float Score { get; set; }
    public float BestScore { get; set; }
    public float TotalScore { get; set; }
    public bool Rewarded { get; private set; }
    public float GameTimer { get; private set; }
    public bool TimeIsSlowed { get; private set; }
    /// <summary>
    /// Top edge of the screen in pixels, taken from viewport point (1,1) of the main camera.
    /// </summary>
    public float HighestScreenPoint { get; private set; }

    #endregion

    #region Options

    [HideInInspector] public int vibrationActive = 1;

    #endregion

    public delegate void GameActionSwitch(bool on);

    public event GameActionSwitch TimeSlowed;

    public event GameAction ScoreIncreased;
    public event GameAction HealthDecreased;
    public event GameAction ComboBreak;

    private void Awake()
    {
        HighestScreenPoint = Camera.main.ViewportToScreenPoint(new Vector3(1, 1, 0)).y;

        invulnerabilityTimer = new CustomTimer(invulnerabilityTimeAfterTakingDamage);
    }

    private void Start()
    {
        BackToMenu();
        Singleton<AudioManager>.instance.Play("BGM_MainMenu", true);
        // Fired after BackToMenu; SaveManager's Load is subscribed to it, so saved data loads at
        // startup.
        GameStarted?.Invoke();
    }

    private void Update()
    {
        if (State == GameStates.Play)
        {
            GameTimer += Time.deltaTime;

            // Expired timers are stopped only here and only in the Play state; DecreaseHealth
            // ignores damage while the timer is Active.
            if (invulnerabilityTimer.Active && invulnerabilityTimer.Expired)
                invulnerabilityTimer.Stop();
        }
    }

    public void SlowTime(bool slowed)
    {
        TimeIsSlowed = slowed;
        TimeSlowed?.Invoke(slowed);
    }

    public void IncreaseScore()
    {
        Score++;
        ScoreIncreased?.Invoke();
    }

    public void IncreaseScore(int value)
    {
        Score += value;
        ScoreIncreased?.Invoke();
    }

    public void DecreaseHealth()
    {
        // Damage inside the invulnerability window is dropped, not queued.
        if (invulnerabilityTimer.Active)
            return;

        invulnerabilityTimer.Start();

        CurrentHealth--;
        HealthDecreased?.Invoke();
        // GameOver runs before the vibration below, so the final hit still vibrates.
        if (CurrentHealth <= 0)
            GameOver();
        if (vibrationActive == 1)
            Handheld.Vibrate();
    }

    public void CheckBestScore()
    {
        // Example: first run ends at 40, so 40 is added; after a continue, scoreBeforeContinue is
        // 40 and the final Score is 55, so only 15 is added.
        TotalScore += Rewarded ? Score - scoreBeforeContinue : Score;

        // With >=, a tie also triggers a save.
        if (Score >= BestScore)
        {
            BestScore = Score;
            Singleton<SaveManager>.instance.Save();
        }
    }

    public void SetTimeScale(bool on)
    {
        // Restores the scale saved by Pause; off forces zero.
        if (on)
            knivesTimeScale = knivesTimeScaleBeforePausing;
        else
            knivesTimeScale = 0;
    }

    #region Game States

    public void BackToMenu()
    {
        State = GameStates.Menu;
        Singleton<UIManager>.instance.SetPage("MenuPage");
        // SetPage hides every other page first, and then the settings page is layered on top of
        // the menu.
        Singleton<UIManager>.instance.AddPage("SettingsPage");
        GameMenu?.Invoke();
    }

    public void Play()
    {
        // Same effect as Play(false).
        Rewarded = false;
        knivesTimeScaleBeforePausing = 1;
        Score = 0;
        CurrentCombo = 0;
        GameTimer = 0;
        CurrentHealth = maxHealth;
        knivesTimeScale = 0;
        SlowTime(false);
        State = GameStates.Play;
        GamePlayed?.Invoke();
    }

    public void Play(bool rewarded)
    {
        Rewarded = rewarded;
        if (rewarded)
        {
            // A continue keeps Score and gives a single life.
            CurrentHealth = 1;
            scoreBeforeContinue = Score;
        }
        else
        {
            Score = 0;
            CurrentHealth = maxHealth;
        }
        knivesTimeScaleBeforePausing = 1;
        CurrentCombo = 0;
        GameTimer = 0;
        knivesTimeScale = 0;
        SlowTime(false);
        State = GameStates.Play;
        GamePlayed?.Invoke();
    }

    public void Pause()
    {
        // Remembers the live scale so that SetTimeScale(true) can restore it.
        knivesTimeScaleBeforePausing = knivesTimeScale;
        SetTimeScale(false);
        State = GameStates.Pause;
        GamePaused?.Invoke();
    }

    public void Resume()
    {
        // Leaves knivesTimeScale at zero; SetTimeScale(true) must be called for the scale to
        // return.
        State = GameStates.Play;
        GameResumed?.Invoke();
    }

    public void GameOver()
    {
        // Knives freeze before the totals are saved and GameEnded fires.
        knivesTimeScale = 0;
        CheckBestScore();
        State = GameStates.GameOver;
        GameEnded?.Invoke();
    }

    #endregion
}
