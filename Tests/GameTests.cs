/*
 * End-to-end tests of the knife-juggling game, each on a fresh Session that builds the game scene
 * with its own PlayerPrefs file. A test sends console commands (click, tap, wait, look) and
 * asserts on the text they print, on screen positions and on manager state. Screen positions use a
 * 1080 x 1920 grid with y growing upward. Each test steps the game forward itself: "wait" commands
 * and WaitUntil polls advance time in small steps. Helpers on Session (PlayUntilKnifeRisesLow,
 * Tap, Active, Screen, Shown) carry most of the setup.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// A getter rather than a stored field, so it reads GameManager.instance at each use and
    /// follows whichever scene the current Session has loaded.
    /// </summary>
    static GameManager Game => GameManager.instance;

    /// <summary>
    /// Taps nothing and lets the knives fall until the game is over; 40 s is the ceiling before
    /// WaitUntil fails the test, and with three lives and a 1 s invulnerability after each hit,
    /// several falls are needed.
    /// </summary>
    static void LoseGame(Session game)
    {
        game.WaitUntil(() => Game.State == GameManager.GameStates.GameOver, 40);
    }

    [Fact]
    public void PlayShowsAFrozenKnifeThatFliesAfterTapToPlayAndMoreComeIn()
    {
        Session game = new Session();

        // After Play the first knife is shown but held still until TapToPlay, so its position is
        // recorded here to check later that it has moved.
        string look = game.Run("click Play", "wait 0.5", "look");
        Knife knife = Session.Active<Knife>().Single();
        Vector2 frozen = Session.Screen(knife);

        Assert.Contains("Button UI/PlayPage/TapToPlay", look);
        Assert.Contains("Text UI/PlayPage/Score: 0", look);
        Assert.Contains("Image UI/PlayPage/Health3", look);
        // Shown rounds the knife's screen position the way look prints it, so this checks the
        // sprite is drawn at the knife's own position.
        Assert.Contains("Knife(Clone)/Sprite sprite Kitchen at " + Session.Shown(knife), look);
        look = game.Run("click TapToPlay", "wait 0.2", "look");
        Assert.DoesNotContain("TapToPlay", look);
        Assert.NotEqual(frozen, Session.Screen(knife));
        // Each look lists one "Knife(Clone)/Sprite" line per active knife, so the split count
        // minus one is the number shown; 40 polls of 0.2 s give 8 s of play.
        int most = 0;
        for (int i = 0; i < 40; i++)
        {
            most = System.Math.Max(most, game.Run("wait 0.2", "look").Split("Knife(Clone)/Sprite").Length - 1);
        }
        // At least a second knife must have spawned in those 8 s (spawns come every 1.5 to 2.5 s),
        // and the spawner's cap must never have been exceeded.
        Assert.InRange(most, 2, KnifeSpawner.instance.maxKnivesCount);
    }

    [Fact]
    public void JuggleThrowsTheKnifeUpScoresAndSparks()
    {
        Session game = new Session();
        // The knife is now in the lower half (screen y above 600) and still rising, which is the
        // juggle zone where a tap counts.
        Knife knife = game.PlayUntilKnifeRisesLow();
        string tapped = Session.Shown(knife);

        game.Tap(knife);
        string look = game.Run("look");

        Assert.Contains("Text UI/PlayPage/Score: 1", look);
        Assert.Contains("Audio Woosh volume 1", look);
        // The sparks come from the pool and appear where the knife was tapped, which is why the
        // position is taken before the tap.
        Assert.Contains("Particles PoolManager/Sparks Particle_Pool/Sparks Particle(Clone) at " + tapped, look);
        game.Run("wait 0.5");
        // Half a second after the juggle the knife is near the top of the 1920-high screen, so the
        // tap threw it up rather than just scoring.
        Assert.True(Session.Screen(knife).y > 1500);
        // The sparks are gone another half second later.
        Assert.DoesNotContain("Particles", game.Run("wait 0.5", "look"));
    }

    [Fact]
    public void TapsOnAKnifeHighUpOrOnEmptyScreenChangeNothing()
    {
        Session game = new Session();
        Knife knife = game.PlayUntilKnifeRisesLow();
        // Screen y 1100 is above the juggle zone, whose top edge is at screen y 960, so a tap on
        // the knife there must not juggle it.
        game.WaitUntil(() => Session.Screen(knife).y > 1100, 1);

        game.Tap(knife);
        // This point is inside the juggle zone but has no knife on it.
        game.Run("tap 540 300");

        Assert.Equal(0, Game.Score);
        Assert.DoesNotContain("Woosh", game.Run("look"));
    }

    [Fact]
    public void AFallenKnifeCostsALifeFlashesAndVibrates()
    {
        Session game = new Session();
        game.Run("click Play", "click TapToPlay");
        Knife knife = Session.Active<Knife>().Single();
        // The first knife is never tapped and falls; the printed output of the waited frames is
        // kept because "Vibrate" is printed during them, not by a later look.
        string output = game.WaitUntil(() => Game.CurrentHealth < 3, 3);
        string look = game.Run("wait 0.1", "look");

        Assert.Contains("Vibrate", output);
        Assert.False(knife.gameObject.activeSelf);
        Assert.Contains("Health2", look);
        Assert.DoesNotContain("Health3", look);
        // Shortly after the hit the red damage panel is still fading, so its alpha reads 0.4
        // followed by more digits; one second later it is back to exactly 0.
        Assert.Matches("DamagePanel sprite DamagePanel alpha 0\\.4\\d", look);
        Assert.Contains("DamagePanel sprite DamagePanel alpha 0\n", game.Run("wait 1", "look"));
    }

    [Fact]
    public void ASecondFallWithinTheInvulnerabilityTimeCostsNothing()
    {
        Session game = new Session();
        game.Run("click Play");
        // A second frozen knife is added before TapToPlay, so both knives fall at nearly the same
        // time, the second within the 1 s invulnerability after the first hit.
        KnifeSpawner.instance.SpawnKnife(false);

        game.Run("click TapToPlay");
        string output = game.WaitUntil(() => Session.Active<Knife>().Length == 0, 3);

        Assert.Equal(2, Game.CurrentHealth);
        // Exactly one line of the output equals "Vibrate", so only one of the two falls did
        // damage.
        Assert.Single(output.Split('\n'), line => line == "Vibrate");
    }

    [Fact]
    public void GameOverShowsTheScoresSavesABestScoreAndClearsTheKnives()
    {
        Session game = new Session();
        game.Tap(game.PlayUntilKnifeRisesLow());

        LoseGame(game);
        string look = game.Run("look");

        // The "\\n" in the expected text is a literal backslash-n, as look prints multi-line text
        // on one line.
        Assert.Contains("Text UI/EndPage/Score: Score:\\n1", look);
        Assert.Contains("Text UI/EndPage/BestScore: Best score:\\n1", look);
        Assert.Contains("Button UI/EndPage/Continue", look);
        Assert.Empty(Session.Active<Knife>());
        // The prefs file is read without a quit, so the scores are written by game over itself.
        Assert.Contains("BestScore=1", File.ReadAllText(game.PrefsFile));
        Assert.Contains("TotalScore=1", File.ReadAllText(game.PrefsFile));
    }

    [Fact]
    public void ALowerScoreKeepsTheBestScoreAndAddsToTheTotal()
    {
        string prefs = Path.GetTempFileName();
        // Seeds a previous best of 5 and a total of 7 in a prefs file of its own.
        File.WriteAllText(prefs, "BestScore=5\nTotalScore=7\n");
        Session game = new Session(prefsFile: prefs);
        game.Tap(game.PlayUntilKnifeRisesLow());

        LoseGame(game);
        string look = game.Run("look");
        game.Run("quit");

        Assert.Contains("Best score:\\n5", look);
        Assert.Contains("BestScore=5", File.ReadAllText(prefs));
        // The best score stays at 5 because 1 is lower, while the total grows by this game's
        // score: 7 + 1 = 8.
        Assert.Contains("TotalScore=8", File.ReadAllText(prefs));
    }

    [Fact]
    public void ContinueAfterTheAdGoesOnWithOneLifeAndTheScore()
    {
        Session game = new Session();
        game.Tap(game.PlayUntilKnifeRisesLow());
        LoseGame(game);

        string output = game.Run("click Continue", "look");

        // Continue shows the rewarded ad, and the game comes back paused on TapToPlay with the
        // score of 1 kept.
        Assert.Contains("The ad was successfully shown.", output);
        Assert.Contains("Button UI/PlayPage/TapToPlay", output);
        Assert.Contains("Text UI/PlayPage/Score: 1", output);
        // Health1 shown without Health2 means exactly one life is left after continuing.
        Assert.Contains("Health1", output);
        Assert.DoesNotContain("Health2", output);
        game.Run("click TapToPlay");
        LoseGame(game);
        output = game.Run("look");
        Assert.Contains("Score: Score:\\n1", output);
        // Only one Continue is offered per game: after losing again the end page shows the same
        // score but no Continue button.
        Assert.DoesNotContain("Continue", output);
    }

    [Fact]
    public void AFreshGameAfterAContinuedOneOffersContinueAgain()
    {
        Session game = new Session();
        game.Run("click Play", "click TapToPlay");
        LoseGame(game);
        game.Run("click Continue", "click TapToPlay");
        LoseGame(game);

        // Going back to the menu and playing anew must reset the one-continue rule.
        game.Run("click Menu", "click Play", "click TapToPlay");
        LoseGame(game);

        Assert.Contains("Button UI/EndPage/Continue", game.Run("look"));
    }

    [Fact]
    public void PauseFreezesKnivesAndSoundsAndResumeGoesOnAtTheSameSpeed()
    {
        Session game = new Session();
        Knife knife = game.PlayUntilKnifeRisesLow();

        string look = game.Run("click Pause", "look");
        Vector2 paused = Session.Screen(knife);

        Assert.Contains("Button UI/PausePage/Resume", look);
        Assert.Contains("Button UI/SettingsPage/Music", look);
        // While paused no audio line is printed at all, and the knife stays where it was.
        Assert.DoesNotContain("Audio", look);
        Assert.Equal(paused, Session.Screen(knife));
        look = game.Run("wait 1", "click Resume", "look");
        Assert.Contains("Button UI/PlayPage/TapToPlay", look);
        Assert.Contains("Audio BGM_MainMenu", look);
        // Resume returns to the TapToPlay state with the music back, but the knives stay frozen
        // until TapToPlay.
        Assert.Equal(paused, Session.Screen(knife));
        game.Run("click TapToPlay", "wait 0.1");
        // After play resumes, the knives' time scale is back to 1, so pausing did not leave them
        // slowed.
        Assert.Equal(1, Game.knivesTimeScale);
        Assert.NotEqual(paused, Session.Screen(knife));
    }

    [Fact]
    public void MenuFromPauseOrEndShowsTheMenuAndPlayStartsWithoutOldKnives()
    {
        Session game = new Session();
        game.Run("click Play", "click TapToPlay", "wait 1.5", "click Pause");

        string look = game.Run("click Menu", "look");
        Assert.Contains("Button UI/MenuPage/Play", look);
        Assert.Contains("Button UI/SettingsPage/Music", look);
        game.Run("click Play");
        // Play from the menu starts with only the one frozen first knife; the knives of the
        // abandoned game are gone.
        Assert.Single(Session.Active<Knife>());

        game.Tap(game.PlayUntilKnifeRisesLow());
        LoseGame(game);
        look = game.Run("click Menu", "look");
        Assert.Contains("Text UI/MenuPage/BestScore: Best score:\\n1", look);
        game.Run("click Play");
        Assert.Single(Session.Active<Knife>());
        for (int i = 0; i < 5; i++)
        {
            KnifeSpawner.instance.SpawnKnife(false);
        }
        // After five more spawns, the spawner's count of active knives matches the knives actually
        // found in the scene, so no knife from an earlier game is left counted.
        Assert.Equal(KnifeSpawner.instance.ActiveKnivesCount, Session.Active<Knife>().Length);
    }
}
