/*
 * Routes InputManager gestures to listener components under the touch. Each gesture raycasts from
 * a touch position through the main camera and invokes the matching listener on the first hit that
 * has one, falling back to a listener on this object. Drag and pinch lock onto the first listener
 * they find and keep it until a release clears it. ValidJuggleTap is a separate layer test that
 * knives use.
 */
using UnityEngine;

public class PlayerInput : Singleton<PlayerInput>
{
    public LayerMask validTapLayer;

    private DragListener draggingObject;
    private PinchListener pinchingObject;

    private void Awake()
    {
        Singleton<InputManager>.instance.Released += OnRelease;
        Singleton<InputManager>.instance.Tapped += OnTap;
        Singleton<InputManager>.instance.LongTapped += OnLongTap;
        Singleton<InputManager>.instance.DoubleTapped += OnDoubleTap;
        Singleton<InputManager>.instance.Dragged += OnDrag;
        Singleton<InputManager>.instance.Swiped += OnSwipe;
        Singleton<InputManager>.instance.Pinched += OnPinch;
    }

    public bool ValidJuggleTap(Vector2 viewportCoords)
    {
        // Any collider on validTapLayer along the ray counts, at any distance.
        if (Physics.Raycast(Camera.main.ViewportPointToRay(viewportCoords), Mathf.Infinity, validTapLayer))
        {
            return true;
        }
        return false;
    }

    private void OnRelease()
    {
        // Release listeners fire before the drag and pinch locks are cleared.
        ExecuteGesture<ReleaseListener>(Singleton<InputManager>.instance.CurrentTouchPosition);

        draggingObject = null;
        pinchingObject = null;
    }

    private void OnTap()
    {
        ExecuteGesture<TapListener>(Singleton<InputManager>.instance.CurrentTouchPosition);
    }
    private void OnDoubleTap()
    {
        ExecuteGesture<DoubletapListener>(Singleton<InputManager>.instance.CurrentTouchPosition);
    }
    private void OnLongTap()
    {
        ExecuteGesture<LongtapListener>(Singleton<InputManager>.instance.CurrentTouchPosition);
    }
    private void OnDrag()
    {
        if(draggingObject == null)
        {
            // Drag finds its target at the previous touch position, while pinch and swipe use the
            // position where the touch started.
            draggingObject = GetInputListener<DragListener>(Singleton<InputManager>.instance.PreviousTouchPosition);
        }

        draggingObject?.onTrigger?.Invoke();
    }

    private void OnSwipe(InputManager.Directions direction)
    {
        SwipeListener listener = GetInputListener<SwipeListener>(Singleton<InputManager>.instance.TapStartPosition);
        if(listener != null)
        {
            // The direction is passed as its enum int because the serialized event carries an int.
            listener.onDirectionalTrigger?.Invoke((int)direction);
        }
    }

    private void OnPinch(float value)
    {
        if(pinchingObject == null)
        {
            pinchingObject = GetInputListener<PinchListener>(Singleton<InputManager>.instance.TapStartPosition);
        }

        pinchingObject?.onValueTrigger?.Invoke(value);
    }

    private void ExecuteGesture<T>(Vector2 pos) where T : InputListenerComponent
    {
        T listener = GetInputListener<T>(pos);
        if (listener != null)
        {
            listener.onTrigger?.Invoke();
        }
    }

    public T GetInputListener<T>(Vector2 touchPosition)
    {
        T listener;

        // Check for ray cast on position
        RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(touchPosition));
        for (int i = 0; i < hits.Length; i++)
        {
            listener = hits[i].transform.gameObject.GetComponent<T>();
            if (listener != null)
            {
                return listener;
            }
        }

        // Check for general listener
        return GetComponent<T>();
    }
}
