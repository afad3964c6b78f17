using UnityEngine;

public class UnlockableSwiper : MonoBehaviour
{
    public void OnSwipe(int dir)
    {
        InputManager.Directions direction = (InputManager.Directions)dir;
        Singleton<UnlockablesManager>.instance.ChangeSelection(direction);
    }
}
