/*
 * Turns a swipe's int direction back into InputManager.Directions to change the unlockable
 * selection.
 */
using UnityEngine;

public class UnlockableSwiper : MonoBehaviour
{
    public void OnSwipe(int dir)
    {
        Singleton<UnlockablesManager>.instance.ChangeSelection((InputManager.Directions)dir);
    }
}
