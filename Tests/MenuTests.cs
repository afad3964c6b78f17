/*
 * Tests for the menu and settings pages: toggling music, effects and vibration, saving and
 * reloading settings and scores through the prefs file, and swiping between knife types to unlock
 * and pick one. WithPrefs seeds a temporary prefs file before the scene loads. Settings that were
 * never saved must read as on. SwipeLeft and SwipeRight are quick horizontal moves across the
 * menu's knife swiper.
 */
using System.IO;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Both swipes run along screen y 1152, world y 1, between screen x 700 and 300 (world x about
    /// 0.83 and -1.25), inside the swiper's 4 x 2.5 box; 400 pixels in 0.1 s counts as a swipe.
    /// </summary>
    const string SwipeLeft = "swipe 700 1152 300 1152 0.1";
    const string SwipeRight = "swipe 300 1152 700 1152 0.1";

    /// <summary>
    /// Writes the given prefs text into a new temporary file and starts a session that reads it.
    /// </summary>
    static Session WithPrefs(string prefs)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, prefs);
        return new Session(prefsFile: file);
    }

    [Fact]
    public void SettingsToggleMusicEffectsAndVibration()
    {
        Session game = new Session();

        // Turning music off mutes the menu music to volume 0 and shows the MusicOff image over the
        // button.
        string look = game.Run("click Music", "look");
        Assert.Contains("Image UI/SettingsPage/MusicOff", look);
        Assert.Contains("Audio BGM_MainMenu volume 0 loop", look);
        // A second Music click turns it back on; Effects and Vibration are each clicked once and
        // so end up off.
        look = game.Run("click Music", "click Effects", "click Vibration", "look");
        Assert.DoesNotContain("MusicOff", look);
        Assert.Contains("Audio BGM_MainMenu volume 1 loop", look);
        Assert.Contains("Image UI/SettingsPage/EffectsOff", look);
        Assert.Contains("Image UI/SettingsPage/VibrationOff", look);

        game.Tap(game.PlayUntilKnifeRisesLow());
        // With effects off, the juggle's Woosh plays at volume 0.
        Assert.Contains("Audio Woosh volume 0", game.Run("look"));
        // With vibration off, losing a life prints no Vibrate line.
        Assert.DoesNotContain("Vibrate", game.WaitUntil(() => GameManager.instance.CurrentHealth < 3, 5));
        // The settings buttons also work from the pause page.
        look = game.Run("click Pause", "click Effects", "click Vibration", "look");
        Assert.DoesNotContain("EffectsOff", look);
        Assert.DoesNotContain("VibrationOff", look);
    }

    [Fact]
    public void QuitSavesScoresKnifeAndSettingsAndTheNextStartReadsThemBack()
    {
        Session game = WithPrefs("BestScore=7\nTotalScore=50\n");
        // One left swipe from Kitchen goes to Hunter, which a total of 50 unlocks, so Hunter
        // becomes the picked knife before the three settings are turned off and the game quits.
        game.Run(SwipeLeft, "click Music", "click Effects", "click Vibration", "quit");

        string saved = File.ReadAllText(game.PrefsFile);
        // PickedKnifeID=1 is Hunter's index in the knife list, and the three settings are saved as
        // 0.
        foreach (string line in new[] { "BestScore=7", "TotalScore=50", "PickedKnifeID=1", "MusicVolume=0", "EffectsVolume=0", "VibrationOn=0" })
        {
            Assert.Contains(line, saved);
        }
        // A new session on the same prefs file reads everything back.
        string look = new Session(prefsFile: game.PrefsFile).Run("look");
        Assert.Contains("Best score:\\n7", look);
        Assert.Contains("Image UI/MenuPage/CurrentKnife sprite Hunter alpha 1", look);
        Assert.Contains("MusicOff", look);
        Assert.Contains("EffectsOff", look);
        Assert.Contains("VibrationOff", look);
        Assert.Contains("Audio BGM_MainMenu volume 0 loop", look);
    }

    [Fact]
    public void SettingsNeverSavedReadAsOn()
    {
        // Only a best score is saved, so the music, effects and vibration keys are missing.
        string look = WithPrefs("BestScore=3\n").Run("look");

        Assert.DoesNotContain("Off sprite", look);
        Assert.Contains("Audio BGM_MainMenu volume 1 loop", look);
        Assert.Equal(1, GameManager.instance.vibrationActive);
    }

    [Fact]
    public void AVolumeThatIsNotExactlyOneTogglesToOne()
    {
        // A saved volume of 0.4 is used as it is, and one Music click sets it to 1 rather than to
        // 0.
        Session game = WithPrefs("MusicVolume=0.4\n");

        Assert.Contains("Audio BGM_MainMenu volume 0.4 loop", game.Run("look"));
        Assert.Contains("Audio BGM_MainMenu volume 1 loop", game.Run("click Music", "look"));
    }

    [Fact]
    public void SwipingToAnUnlockedKnifePicksItForTheNextGame()
    {
        // A total of 50 is exactly Hunter's unlock score, so one left swipe lands on an unlocked
        // knife.
        Session game = WithPrefs("TotalScore=50\n");

        // The half-second wait lets the swipe's 0.25 s tween finish before look.
        string look = game.Run(SwipeLeft, "wait 0.5", "look");

        Assert.Contains("Image UI/MenuPage/NewKnife sprite Hunter alpha 1", look);
        Assert.Contains("Text UI/MenuPage/Unlocked: Unlocked!", look);
        // The picked knife also changes the game's background and the knife sprites.
        look = game.Run("click Play", "look");
        Assert.Contains("Sprite Background sprite Hunter Background", look);
        Assert.Contains("Knife(Clone)/Sprite sprite Hunter at", look);
    }

    [Fact]
    public void SwipingToALockedKnifeShowsTheScoreNeededAndKeepsThePickedOne()
    {
        // Hunter needs 50 and the total is 12, so it shows dimmed with the progress "12 / 50".
        Session game = WithPrefs("TotalScore=12\n");

        string look = game.Run(SwipeLeft, "wait 0.5", "look");

        Assert.Contains("Image UI/MenuPage/NewKnife sprite Hunter alpha 0.5", look);
        Assert.Contains("Text UI/MenuPage/Unlocked: 12 / 50", look);
        // The locked knife is not picked: the game still uses Kitchen.
        Assert.Contains("Knife(Clone)/Sprite sprite Kitchen at", game.Run("click Play", "look"));
        // Back on the menu, the swiper starts again from the picked knife.
        look = game.Run("click Pause", "click Menu", "look");
        Assert.Contains("Image UI/MenuPage/NewKnife sprite Kitchen alpha 1", look);
    }

    [Fact]
    public void TheKnifeListWrapsAroundAtBothEnds()
    {
        // Kitchen is first and Dagger last in the list, so a right swipe from Kitchen wraps to
        // Dagger and a left swipe from Dagger wraps back to Kitchen.
        Session game = new Session();

        Assert.Contains("NewKnife sprite Dagger", game.Run(SwipeRight, "wait 0.5", "look"));
        Assert.Contains("CurrentKnife sprite Kitchen alpha 1", game.Run(SwipeLeft, "wait 0.5", "look"));
    }
}
