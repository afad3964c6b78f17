/*
 * Tests for the input scene, where a ball at screen point (540, 1536) reacts to taps, double taps,
 * holds, swipes, drags and pinches. Each test starts a Session with inputTest set and checks the
 * printed gesture names or the ball's colour, position and scale. One test also plays a game from
 * that scene to check that its music starts and stops, and the last one drives the same gestures
 * with the mouse.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InputTests
{
    /// <summary>
    /// Screen coordinates of the ball's centre, used as the target of taps, holds and swipes.
    /// </summary>
    const string OnBall = "540 1536";

    /// <summary>
    /// Looks the ball up anew on each use, so it works across sessions.
    /// </summary>
    static TestBalls Ball => Session.Active<TestBalls>().Single();

    static Color BallColor => Ball.GetComponent<MeshRenderer>().material.color;

    /// <summary>
    /// The first tap turns the ball red, and each later tap steps it through the rest of the array;
    /// the final red shows the cycle wraps around after gray.
    /// </summary>
    [Fact]
    public void TapsStepTheBallThroughItsColoursAndATapBesideItChangesNothing()
    {
        Session test = new Session(inputTest: true);
        Color[] colors = { Color.red, Color.black, Color.blue, Color.yellow, Color.magenta, Color.green, Color.gray, Color.red };

        string output = test.Run("tap " + OnBall, "look");

        Assert.Contains("Tapped\nReleased\n", output);
        Assert.Contains("Audio SFX_Tap volume 1", output);
        foreach (Color color in colors.Skip(1))
        {
            // The half-second gap keeps two taps from being read as a double tap.
            test.Run("wait 0.5", "tap " + OnBall);
            Assert.Equal(color, BallColor);
        }
        // x 800 is beside the ball, so this tap must leave it red.
        test.Run("wait 0.5", "tap 800 1536");
        Assert.Equal(Color.red, BallColor);
    }

    [Fact]
    public void ADoubleTapIsLoggedAndGivesNoSecondColour()
    {
        Session test = new Session(inputTest: true);

        // Two taps with no wait between them form a double tap, which is logged; only the first
        // tap coloured the ball.
        string output = test.Run("tap " + OnBall, "tap " + OnBall);

        Assert.Contains("DoubleTapped", output);
        Assert.Equal(Color.red, BallColor);
    }

    [Fact]
    public void ADoubleTapThatComesTooLateIsTwoTaps()
    {
        Session test = new Session(inputTest: true);

        // With 0.35 s between them the taps are too far apart to pair, so the second tap steps the
        // colour on to black.
        string output = test.Run("tap " + OnBall, "wait 0.35", "tap " + OnBall);

        Assert.DoesNotContain("DoubleTapped", output);
        Assert.Equal(Color.black, BallColor);
    }

    [Fact]
    public void AHoldIsALongTap()
    {
        Session test = new Session(inputTest: true);

        Assert.Contains("LongTapped", test.Run("hold " + OnBall + " 0.6"));
    }

    [Fact]
    public void AQuickSwipeMovesTheBallOneUnit()
    {
        Session test = new Session(inputTest: true);

        // A 300-pixel upward move in 0.1 s is quick enough to be a swipe, and the ball moves from
        // y 3 to y 4 in world units.
        string output = test.Run("swipe 540 1536 540 1836 0.1");

        Assert.Contains("Swiped Up", output);
        Assert.Equal(new Vector3(0, 4, 0), Ball.transform.position);
    }

    [Fact]
    public void ASlowSwipeDragsTheBall()
    {
        Session test = new Session(inputTest: true);

        // The same kind of move taking a full second is a drag: the ball follows the finger to the
        // end point and no swipe is reported.
        string output = test.Run("swipe 540 1536 300 1400 1", "look");

        Assert.Contains("Dragging", output);
        Assert.DoesNotContain("Swiped", output);
        Assert.Contains("Mesh Test Ball color (1, 0, 0, 1) at (300, 1400)", output);
    }

    [Fact]
    public void ASlowMoveOverTheMenuKnifeIsNoSwipe()
    {
        Session test = new Session(inputTest: true);

        // This slow left move goes over the menu's knife swiper; being too slow for a swipe, it
        // must leave the current knife in place.
        string look = test.Run("swipe 700 1152 300 1152 1", "wait 0.5", "look");

        Assert.DoesNotContain("Swiped", look);
        Assert.Contains("Image UI/MenuPage/CurrentKnife sprite Kitchen alpha 1", look);
    }

    [Fact]
    public void APinchGrowsOrShrinksTheBall()
    {
        Session test = new Session(inputTest: true);

        // Two fingers either side of the ball; a positive amount makes it grow, and the negative
        // one then shrinks it from the grown size.
        string output = test.Run("pinch 500 1536 580 1536 40 0.5");
        float grown = Ball.transform.localScale.x;
        output += test.Run("pinch 500 1536 580 1536 -20 0.5");

        Assert.Contains("Pinched in", output);
        Assert.Contains("Pinched out", output);
        Assert.True(grown > 1.2f);
        Assert.True(Ball.transform.localScale.x < grown);
        // The same pinch far from the ball, near the bottom of the screen, is not reported.
        Assert.DoesNotContain("Pinched", test.Run("pinch 100 300 180 300 40 0.5"));
    }

    [Fact]
    public void PlayStartsTheTestMusicAndResetsTheBallAndTheEndStopsIt()
    {
        Session test = new Session(inputTest: true);
        // Changes the ball's colour, scale and position before Play, to show that Play puts all
        // three back.
        test.Run("tap " + OnBall, "wait 0.5", "pinch 500 1536 580 1536 40 0.5", "swipe 540 1536 300 1400 1");

        string look = test.Run("click Play", "look");

        Assert.Contains("Audio BGM_Background volume 1 loop", look);
        // White, at its starting point and scale 1, so Play has reset the ball.
        Assert.Contains("Mesh Test Ball color (1, 1, 1, 1) at (540, 1536) scale 1\n", look);
        test.Run("click TapToPlay");
        // The game ends without any taps; after game over the background music is no longer
        // listed.
        test.WaitUntil(() => GameManager.instance.State == GameManager.GameStates.GameOver, 40);
        Assert.DoesNotContain("BGM_Background", test.Run("look"));
    }

    [Fact]
    public void TheMouseTapsAndPinchesTheBall()
    {
        // With mouse input on, the same commands are fed through the mouse.
        Session test = new Session(inputTest: true, mouse: true);

        Assert.Contains("Tapped", test.Run("tap " + OnBall));
        Assert.Equal(Color.red, BallColor);
        Assert.Contains("Pinched in", test.Run("wait 0.5", "pinch 500 1536 580 1536 20 0.5"));
        Assert.True(Ball.transform.localScale.x > 1.2f);
    }
}
