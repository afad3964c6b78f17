/*
 * Menu page showing the best score and a two-slot carousel of knife types. Two image and tweener
 * pairs trade roles: on each selection the current pair slides and fades out while the other
 * slides in from the side. The references then swap, so the next selection starts from the pair
 * now on screen. Score and the selected knife are refreshed on game start, end and menu events.
 */
using UnityEngine;
using UnityEngine.UI;
using static UnlockablesManager;

public class UIPageMenu : UIPage
{
    [Header("Score")]
    public Text BestScoreText;
    
    [Header("Unlockables")]
    public Image currentKnifeImage;
    public Image newKnifeImage;
    public TweenerHandler currentKnifeTweener;
    public TweenerHandler newKnifeTweener;
    public Text unlockedText;
    public float offset;
    public float tweenDuration;
    protected Vector2 originPosTweener;

    Color color;
    void Awake()
    {
        GameManager.instance.GameStarted += UpdateAll;
        GameManager.instance.GameEnded += UpdateAll;
        GameManager.instance.GameMenu += UpdateSelectedKnifeType;
        UnlockablesManager.instance.KnifeSelected += ScrollSelectedKnife;
    }

    void Start()
    {
        // Captured in Start, after Awake, as the centre point both images slide to and from.
        originPosTweener = currentKnifeImage.transform.position;
    }

    void UpdateAll()
    {
        UpdateSelectedKnifeType();
        UpdateScoreTexts();
    }

    void ScrollSelectedKnife(KnifeType_SO knifeType, bool next, bool picked)
    {
        currentKnifeTweener.transform.position = originPosTweener;
        newKnifeImage.sprite = knifeType.knifeSprite;
        float startingAlpha = 1;
        unlockedText.text = "Unlocked!";

        // A locked knife is shown at half alpha with the total score against the score needed, for
        // example "120 / 500".
        if(!picked)
        {
            startingAlpha = 0.5f;
            unlockedText.text = GameManager.instance.TotalScore + " / " + knifeType.totalScoreNeededToUnlock;
        }
            
        // With offset 300, next places the new image 300 units right of centre and sends the
        // current one 300 units left; going back mirrors both.
        if(next)
        {
            newKnifeImage.transform.position = originPosTweener + Vector2.right * offset;
            currentKnifeTweener.PositionTweener.Play(originPosTweener, originPosTweener - Vector2.right * offset, tweenDuration);
        }
        else
        {
            newKnifeImage.transform.position = originPosTweener - Vector2.right * offset;
            currentKnifeTweener.PositionTweener.Play(originPosTweener, originPosTweener + Vector2.right * offset, tweenDuration);
        }

        currentKnifeTweener.AlphaTweener.Play(currentKnifeImage.color.a, 0, tweenDuration);
        newKnifeTweener.AlphaTweener.Play(0, startingAlpha, tweenDuration);

        // The new slide starts from newKnifeTweener's present position and ends at the centre.
        newKnifeTweener.PositionTweener.Play(newKnifeTweener.transform.position, originPosTweener, tweenDuration);
        
        // Swapping makes the knife just shown the current one, so the following call moves it out.
        var temp = currentKnifeImage;
        var temp2 = currentKnifeTweener;
        currentKnifeImage = newKnifeImage;
        currentKnifeTweener = newKnifeTweener;
        newKnifeImage = temp;
        newKnifeTweener = temp2;
    }

    void UpdateSelectedKnifeType()
    {
        // Resets to opaque white, which undoes a half-alpha locked preview.
        color = Color.white;
        color.a = 1;
        currentKnifeImage.color = color;
        currentKnifeImage.sprite = UnlockablesManager.instance.CurrentKnife.knifeSprite;
        unlockedText.text = "Unlocked!";
    }

    void UpdateScoreTexts()
    {
        BestScoreText.text = "Best score:\n" + GameManager.instance.BestScore;
    }
}
