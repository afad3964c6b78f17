/*
 * Game-over page that redraws the best and current score every frame. When the game ends, it shows
 * the continue button only if a reward has not yet been granted.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPageGameOver : UIPage
{
    public Text BestScoreText;
    public Text ScoreText;
    public Button continueButton;

    void Awake()
    {
        GameManager.instance.GameEnded += ShowRewardButton;
    }

    void Update()
    {
        // Refreshing every frame picks up score changes without listening for an event.
        BestScoreText.text = "Best score:\n" + GameManager.instance.BestScore;

        ScoreText.text = "Score:\n" + GameManager.instance.Score;
    }

    void ShowRewardButton()
    {
        if(GameManager.instance.Rewarded)
        {
            continueButton.gameObject.SetActive(false);
        }
        else
        {
            continueButton.gameObject.SetActive(true);
        }
    }
}
