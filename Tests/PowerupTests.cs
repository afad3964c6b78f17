/*
 * Tests for powerup knives: when the spawner may bring one in, what juggling each of the bad,
 * double and slow knives does, the slow knife's after images and lifetime, and the indicator shown
 * for a knife above the top of the screen. PlayWithKnives sets the three powerup probabilities and
 * pre-spawns frozen knives. NextSpawn picks out the next knife the spawner brings in, and
 * PowerupFlying then clears every other knife so that only the powerup is in play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerupTests
{
    /// <summary>
    /// Read anew on each use, so it is the spawner of the current session.
    /// </summary>
    static KnifeSpawner Spawner => KnifeSpawner.instance;

    /// <summary>
    /// Clicks Play and, while the knives are still frozen, spawns knives up to the given count.
    /// </summary>
    static Session PlayWithKnives(int count, int badProbability = 10, int doubleProbability = 10, int slowProbability = 10)
    {
        Session game = new Session();
        game.Run("click Play");
        // Index 0, 1 and 2 follow the order in which the scene adds the bad, double and slow
        // powerups to the spawner.
        int[] probabilities = { badProbability, doubleProbability, slowProbability };
        for (int i = 0; i < 3; i++)
        {
            Spawner.powerupsInfos[i].probability = probabilities[i];
        }
        // Knives spawned before TapToPlay stay frozen, so the count is reached without any of them
        // falling.
        while (Spawner.ActiveKnivesCount < count)
        {
            Spawner.SpawnKnife(false);
        }
        return game;
    }

    static Knife NextSpawn(Session game)
    {
        // Snapshots the knives present now, waits up to 3 s for one more, and returns the only one
        // that was not in the snapshot; Single fails if two new knives appeared.
        HashSet<Knife> before = new HashSet<Knife>(Session.Active<Knife>());
        game.WaitUntil(() => Session.Active<Knife>().Length > before.Count, 3);
        return Session.Active<Knife>().Single(k => !before.Contains(k));
    }

    static T PowerupFlying<T>(Session game) where T : Powerup
    {
        // The cast fails if the spawner brought in a different kind of knife, so the probabilities
        // set by the caller must rule out the other powerups.
        T powerup = (T)NextSpawn(game);
        game.Run("click TapToPlay");
        // Despawns every other knife, so only the powerup is left and its fall or juggle is the
        // only event.
        foreach (Knife knife in Session.Active<Knife>().Where(k => k != powerup))
        {
            Spawner.DespawnKnife(knife, false);
        }
        game.WaitUntil(() => Session.Screen(powerup).y > 600, 1);
        return powerup;
    }

    [Fact]
    public void APowerupComesInByItsProbabilityAndFallingCostsNoLife()
    {
        // With 2 knives active, bad is ruled out at probability 0 and slow needs 3 knives, so the
        // next spawn can only be the double knife.
        Session game = PlayWithKnives(2, 0, 100, 100);

        DoublePowerup powerup = PowerupFlying<DoublePowerup>(game);
        // The powerup is left to fall out of play; its fall must cost no life and no vibration.
        string output = game.WaitUntil(() => !powerup.gameObject.activeSelf, 4);

        Assert.Equal(3, GameManager.instance.CurrentHealth);
        Assert.DoesNotContain("Vibrate", output);
    }

    [Fact]
    public void NoPowerupComesBelowTheKnivesRequired()
    {
        // One knife is below every powerup's requirement of 2 or 3 knives, so a regular knife
        // comes even with all probabilities at 100.
        Session game = PlayWithKnives(1, 100, 100, 100);

        Assert.IsType<Knife>(NextSpawn(game));
    }

    [Fact]
    public void NoMorePowerupsComeThanTheMaximum()
    {
        // The first new knife is a powerup; as the scene allows one powerup at a time, the next
        // one is a regular knife.
        Session game = PlayWithKnives(3, 100, 100, 100);

        Assert.IsAssignableFrom<Powerup>(NextSpawn(game));
        Assert.IsType<Knife>(NextSpawn(game));
    }

    [Fact]
    public void APowerupComesWhenTheKnivesAreAtTheirMaximum()
    {
        // Only the double knife has a nonzero probability, at the lowest possible value, and the
        // spawner is already at its maximum knife count.
        Session game = PlayWithKnives(Spawner.maxKnivesCount, 0, 1, 0);

        Assert.IsType<DoublePowerup>(NextSpawn(game));
    }

    [Fact]
    public void JugglingTheBadKnifeCostsALife()
    {
        Session game = PlayWithKnives(2, 100, 0, 0);
        BadPowerup bad = PowerupFlying<BadPowerup>(game);

        // The tap's output is joined with a look so that both the Vibrate line and the Woosh audio
        // are checked.
        string output = game.Tap(bad) + game.Run("look");

        Assert.Equal(2, GameManager.instance.CurrentHealth);
        Assert.Contains("Vibrate", output);
        Assert.Contains("Audio Woosh", output);
        game.Run("wait 0.5");
        // Even though it cost a life, the bad knife is still thrown up like any juggled knife.
        Assert.True(Session.Screen(bad).y > 1500);
    }

    [Fact]
    public void JugglingTheDoubleKnifeAddsItsScoreValue()
    {
        Session game = PlayWithKnives(2, 0, 100, 0);

        // The double knife is the only knife left, so the score shown comes from this one juggle.
        game.Tap(PowerupFlying<DoublePowerup>(game));

        Assert.Contains("Text UI/PlayPage/Score: 3", game.Run("look"));
    }

    [Fact]
    public void TheSlowKnifeSlowsTimeLeavesAfterImagesAndFadesAtTheEndOfItsLifetime()
    {
        // Three knives are needed before the slow powerup can come.
        Session game = PlayWithKnives(3, 0, 0, 100);
        SlowPowerup slow = PowerupFlying<SlowPowerup>(game);

        game.Tap(slow);
        string look = game.Run("wait 0.2", "look");

        // Juggling the slow knife halves the knives' time scale, hides its shadow and starts
        // leaving after images drawn with the picked knife's "Slow" sprite.
        Assert.Equal(0.5f, GameManager.instance.knivesTimeScale);
        Assert.Equal(0, slow.shadowSprite.color.a);
        Assert.Contains("After Image_Pool/After Image(Clone) sprite Kitchen Slow at", look);
        // The lifetime is 4 s and fading starts at 70% of it, that is 2.8 s; once faded the knife
        // is removed while still on screen and normal time returns.
        game.WaitUntil(() => slow.GetComponentInChildren<SpriteRenderer>().color.a < 0.5f, 4);
        game.WaitUntil(() => !slow.gameObject.activeSelf, 1);
        Assert.True(Session.Screen(slow).y > 0);
        Assert.Equal(1, GameManager.instance.knivesTimeScale);
        Assert.DoesNotContain("After Image", game.Run("look"));
    }

    [Fact]
    public void TheSlowKnifeFallingEndsTheSlowTime()
    {
        Session game = PlayWithKnives(3, 0, 0, 100);
        SlowPowerup slow = PowerupFlying<SlowPowerup>(game);
        // Waiting for the knife to pass above screen y 1200 and then below it means it is on its
        // way down when tapped.
        game.WaitUntil(() => Session.Screen(slow).y > 1200, 2);
        game.WaitUntil(() => Session.Screen(slow).y < 1200, 2);

        game.Tap(slow);
        Assert.True(GameManager.instance.TimeIsSlowed);
        game.WaitUntil(() => !slow.gameObject.activeSelf, 4);

        // The knife left through the bottom of the screen, and its fall ended the slow time before
        // the lifetime ran out.
        Assert.True(Session.Screen(slow).y < 0);
        Assert.False(GameManager.instance.TimeIsSlowed);
        Assert.Equal(1, GameManager.instance.knivesTimeScale);
        Assert.DoesNotContain("After Image", game.Run("look"));
    }

    [Fact]
    public void AnAfterImageUsedTwiceGoesBackToItsPoolOnce()
    {
        Session game = new Session();
        game.Run("click Play", "click TapToPlay");
        // Slow time is switched on directly for 1.5 s, long enough for after images to be spawned
        // and returned to their pool several times.
        GameManager.instance.SlowTime(true);
        game.Run("wait 1.5");
        GameManager.instance.SlowTime(false);

        // Twelve spawns take every pooled after image and more; if one image had gone back to the
        // pool twice, the same object would be handed out twice here.
        GameObject[] images = Enumerable.Range(0, 12).Select(i => PoolManager.instance.Spawn("After Image", Vector3.zero)).ToArray();

        Assert.Equal(images.Length, images.Distinct().Count());
    }

    [Fact]
    public void AKnifeAboveTheTopShowsAnIndicatorThatShrinksAndGoesAway()
    {
        Session game = new Session();
        Knife knife = game.PlayUntilKnifeRisesLow();
        // Taps the knife once it is in the upper part of the juggle zone, screen y above 780, so
        // the throw carries it above the top of the 1920-high screen.
        game.WaitUntil(() => Session.Screen(knife).y > 780, 1);
        game.Tap(knife);
        game.WaitUntil(() => Session.Screen(knife).y > 1950, 1);

        KnifePositionIndicator indicator = Session.Active<KnifePositionIndicator>().Single();
        string look = game.Run("look");
        Vector2 shown = Session.Screen(indicator);
        float scale = indicator.transform.localScale.x;

        Assert.Contains("Sprite PoolManager/Knife Indicator_Pool/Knife Indicator(Clone) sprite Indicator at " + Session.Shown(indicator), look);
        // The indicator sits within 10 pixels of the knife's x and just under the top edge,
        // between y 1800 and 1920.
        Assert.InRange(shown.x - Session.Screen(knife).x, -10, 10);
        Assert.InRange(shown.y, 1800, 1920);
        game.Run("wait 0.05");
        // Fifty milliseconds later the indicator is smaller than before.
        Assert.True(indicator.transform.localScale.x < scale);
        // Once the knife comes back below the top edge the indicator is gone.
        game.WaitUntil(() => Session.Screen(knife).y < 1920, 2);
        Assert.Empty(Session.Active<KnifePositionIndicator>());
    }
}
