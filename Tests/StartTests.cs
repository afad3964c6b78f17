/*
 * Checks the game scene's starting state: it opens on the menu with its music and no play, pause
 * or end page, and the spawn height markers are not drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameSceneStartsOnTheMenuWithItsMusic()
    {
        Session game = new Session();

        string look = game.Run("look");

        // Started holds what the scene printed while loading, which is where the banner request is
        // logged.
        Assert.Contains("Ads: banner YOUR_ADMOB_BANNER_ID requested", game.Started);
        Assert.Contains("Text UI/MenuPage/BestScore: Best score:\\n0", look);
        Assert.Contains("Button UI/MenuPage/Play", look);
        Assert.Contains("Button UI/SettingsPage/Music", look);
        Assert.Contains("Image UI/MenuPage/CurrentKnife sprite Kitchen alpha 1", look);
        Assert.Contains("Audio BGM_MainMenu volume 1 loop", look);
        Assert.DoesNotContain("PlayPage", look);
        Assert.DoesNotContain("PausePage", look);
        Assert.DoesNotContain("EndPage", look);
    }

    [Fact]
    public void SpawnHeightMarkersAreHiddenInPlay()
    {
        Session game = new Session();

        // The two spawn markers are found by their object names; their renderers must be switched
        // off, so look does not list them.
        SpriteRenderer[] markers = Session.Active<SpriteRenderer>().Where(s => s.gameObject.name.StartsWith("Spawn M")).ToArray();

        Assert.Equal(new[] { "Spawn Min", "Spawn Max" }, markers.Select(s => s.sprite.name));
        Assert.All(markers, s => Assert.False(s.enabled));
        Assert.DoesNotContain("Spawn M", game.Run("look"));
    }
}
