/*
 * Logs a line for each gesture event the input manager raises, so gesture recognition can be
 * followed in the console.
 */
using UnityEngine;

public class InputDebugger : MonoBehaviour
{
    void Awake()
    {
        InputManager.instance.Released += () => {Debug.Log("Released");};
        InputManager.instance.Tapped += () => {Debug.Log("Tapped");};
        InputManager.instance.LongTapped += () => {Debug.Log("LongTapped");};
        InputManager.instance.DoubleTapped += () => {Debug.Log("DoubleTapped");};
        InputManager.instance.Dragged += () => {Debug.Log("Dragging");};
        InputManager.instance.Swiped += (dir) => {Debug.Log("Swiped " + dir);};
        
        InputManager.instance.Pinched += (value) =>
        {
            // A negative pinch value logs "Pinched out", a positive one "Pinched in", and zero
            // logs nothing.
            if(value < 0)
            {
                Debug.Log("Pinched out");
            }
            else if(value > 0)
            {
                Debug.Log("Pinched in");
            }           
        };
    }
}
