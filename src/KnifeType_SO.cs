/*
 * One selectable knife style: its sprites, plus the total score UnlockablesManager requires before
 * it can be picked.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Knives/Type")]
public class KnifeType_SO : ScriptableObject
{
    public float totalScoreNeededToUnlock;
    public Sprite knifeSprite;
    public Sprite badKnifeSprite;
    public Sprite slowKnifeSprite;
    public Sprite slowKnifeShadowSprite;
    public Sprite doubleKnifeSprite;
    public Sprite backgroundSprite;
}
