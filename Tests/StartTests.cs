using Xunit;

public class StartTests
{
    [Fact]
    public void GameSceneStartsOnTheMenuWithItsMusic()
    {
        Session game = new Session();

        string look = game.Run("look");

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
}
