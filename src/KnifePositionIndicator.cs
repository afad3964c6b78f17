/*
 * Places and sizes the marker for a knife above the screen. It pins the marker to the top edge at
 * the knife's x, scales it by 1 / viewport y and raises its sorting order with that scale.
 * Example: y = 2 gives scale 0.5 and order 5, so higher knives show smaller markers. Finally it
 * shifts down by half its collider height to sit fully on screen.
 */
using UnityEngine;

public class KnifePositionIndicator : MonoBehaviour
{
    protected SpriteRenderer renderer;
    protected BoxCollider2D collider;

    private void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();
        collider = GetComponent<BoxCollider2D>();
    }

    public void UpdateIndicator(Vector2 knifeCoords)
    {
        float size = 1f / knifeCoords.y;
        transform.localScale = new Vector3(size, size, 1f);
        renderer.sortingOrder = (int)(size * 10);
        transform.position = Camera.main.ViewportToWorldPoint(new Vector2(knifeCoords.x, 1f));
        transform.Translate(Vector3.down * collider.bounds.extents.y);
    }
}
