/*
 * Turns raw touches, and optionally the mouse with Left Alt for a two-point pinch, into gesture
 * states and events: tap, long tap, double tap, drag or move, swipe and pinch. Each frame, Update
 * reads input and then decays touchVelocity, the accumulated movement that decides whether a move
 * counts as a swipe. A gesture is only started where PlayerInput's lookup finds a matching
 * listener at the point, and that listener's InputSettings supply the timeframes and thresholds.
 * Release reports tap-on-release or swipe-on-release, clears long-tap detection and returns to
 * Idle.
 */
using UnityEngine;

public class InputManager : Singleton<InputManager>
{
    #region Input

    public enum InputStates
    {
        Idle,
        Tap,
        LongTap,
        DoubleTap,
        Drag,
        Move,
        Swipe,
        Pinch
    }
    public enum Directions { Up, Left, Down, Right }

    public InputStates State { get; private set; }

    public Vector2 TapStartPosition { get; private set; }
    public Vector2 PreviousTouchPosition { get; private set; }
    public Vector2 CurrentTouchPosition { get; private set; }
    #endregion

    public bool enableMouseInput;

    /// <summary>
    /// Sum of per-move distances in pixels, compared against the swipe listener's swipeThreshold.
    /// </summary>
    private float touchVelocity;
    /// <summary>
    /// Fixed amount subtracted once per frame, independent of deltaTime.
    /// </summary>
    private const float velocityModifierPerFrame = 20.0f;

    private bool detectingLongTap;

    private bool detectingDoubleTap;

    /// <summary>
    /// Zero means there is no previous pinch sample, so UpdatePinch emits nothing until one exists.
    /// </summary>
    private float previousPinchDistance;

    private CustomTimer longtapTimer;
    private CustomTimer doubletapTimer;

    public delegate void InputAction();
    public delegate void DirectionalInputAction(Directions direction);
    public delegate void ValueInputAction(float value);

    public event InputAction Released;

    public event InputAction Tapped;
    public event InputAction LongTapped;
    public event InputAction DoubleTapped;

    public event InputAction Dragged;
    public event DirectionalInputAction Swiped;

    public event ValueInputAction Pinched;

    private void Start()
    {
        State = InputStates.Idle;
    }

    private void Update()
    {
        CheckTouchInput();
        if (enableMouseInput)
        {
            CheckMouseInput();
        }

        // Decay runs after input handling; for example, a velocity of 35 becomes 15 on the next
        // frame and is clamped to 0 on the frame after.
        if (touchVelocity > 0)
        {
            touchVelocity -= velocityModifierPerFrame;
            if (touchVelocity <= 0)
                touchVelocity = 0;
        }
    }

    private void CheckTouchInput()
    {
        int touchCount = Input.touchCount;

        if (touchCount == 1)
        {
            Touch touch0 = Input.GetTouch(0);

            CurrentTouchPosition = touch0.position;

            switch (touch0.phase)
            {
                case TouchPhase.Began:
                    TriggerTap(touch0.position);
                    break;

                // A stationary finger after a tap first arms the long-tap timer and then checks it
                // on later frames.
                case TouchPhase.Stationary:
                    if(State == InputStates.Tap)
                        TriggerLongtap(touch0.position);
                    break;

                case TouchPhase.Moved:
                    TriggerMoving(touch0.position); 
                    break;

                case TouchPhase.Ended:
                    OnRelease(touch0.position);
                    break;
            }

            PreviousTouchPosition = touch0.position;
        }
        else if (touchCount == 2)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);

            // With two fingers, the first finger's position becomes the tap start.
            TapStartPosition = touch0.position;

            // Once pinching, every two-finger frame emits a distance change.
            if (State == InputStates.Pinch)
            {
                UpdatePinch(touch0.position, touch1.position);
                return;
            }
            else if(touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began)
            {
                TriggerPinch(touch0.position, touch1.position);
                return;
            }
        }
        else if (detectingDoubleTap)
        {
            ClockDoubletapTimer();
        }
    }

    private void CheckMouseInput()
    {
        if (Input.GetMouseButtonUp(0))
        {
            OnRelease(Input.mousePosition);
        }

        // Pressing Left Alt pins the first pinch point at the mouse; while it is held, clicking or
        // dragging uses the mouse as the second point.
        if (Input.GetKeyDown(KeyCode.LeftAlt))
        {
            TapStartPosition = Input.mousePosition;
        }
        else if (Input.GetKey(KeyCode.LeftAlt))
        {
            if (Input.GetMouseButtonDown(0))
            {
                TriggerPinch(TapStartPosition, Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                UpdatePinch(TapStartPosition, Input.mousePosition);
            }
        }
        // While pinching, the mouse gets no tap or move handling.
        if (State == InputStates.Pinch)
            return;

        CurrentTouchPosition = Input.mousePosition;

        if (Input.GetMouseButtonDown(0))
        {
            TriggerTap(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            // A held mouse button has no touch phase, so movement is detected by comparing with
            // last frame's position.
            if ((Vector2)Input.mousePosition != PreviousTouchPosition)
            {
                TriggerMoving(Input.mousePosition);
            }
            if (State == InputStates.Tap)
            {
                TriggerLongtap(Input.mousePosition);
            }
        }
        else if (detectingDoubleTap)
        {
            ClockDoubletapTimer();
        }

        PreviousTouchPosition = Input.mousePosition;
    }

    private void TriggerTap(Vector2 pos)
    {
        // A second press inside the window reports a double tap and skips normal tap handling.
        if (detectingDoubleTap)
        {
            State = InputStates.DoubleTap;
            detectingDoubleTap = false;
            DoubleTapped?.Invoke();
            return;
        }

        State = InputStates.Tap;
        TapStartPosition = pos;

        // The double-tap timer starts only if a double-tap listener is under the press.
        DoubletapListener doubletapListener = Singleton<PlayerInput>.instance.GetInputListener<DoubletapListener>(pos);
        if (doubletapListener != null)
        {
            detectingDoubleTap = true;
            doubletapTimer = new CustomTimer(doubletapListener.InputSettings.doubleTapTimeframe);
            doubletapTimer.Start();
        }

        TapListener tapListener = Singleton<PlayerInput>.instance.GetInputListener<TapListener>(pos);
        if (tapListener != null)
        {
            // Tap-on-press case; tap-on-release listeners are handled in OnRelease.
            if (!tapListener.InputSettings.tapOnRelease)
            {
                Tapped?.Invoke();
            }
        } 
    }

    private void TriggerLongtap(Vector2 pos)
    {
        // The first call arms the timer, and each later call checks it.
        if (detectingLongTap)
        {
            ClockLongtapTimer();
            return;
        }

        LongtapListener longtapListener = Singleton<PlayerInput>.instance.GetInputListener<LongtapListener>(pos);

        if (longtapListener != null)
        {
            detectingLongTap = true;
            // A fresh timer is created for each long press, using the listener's timeframe.
            longtapTimer = new CustomTimer(longtapListener.InputSettings.longTapTimeframe);
            longtapTimer.Start();
        }
    }

    private void TriggerMoving(Vector2 currentTouch)
    {
        // Swipe and pinch stay in effect until release.
        if (State == InputStates.Swipe || State == InputStates.Pinch)
            return;

        touchVelocity += Vector2.Distance(currentTouch, PreviousTouchPosition);

        // The swipe listener is looked up at the press position, not the current one.
        SwipeListener swipeListener = Singleton<PlayerInput>.instance.GetInputListener<SwipeListener>(TapStartPosition);
        if (swipeListener != null)
        {
            // Swipe-on-release listeners only drag while moving; OnRelease decides whether a swipe
            // happened.
            if (swipeListener.InputSettings.swipeOnRelease)
            {
                TriggerDrag();
                return;
            }

            if (TouchIsSwipe())
            {
                TriggerSwipe(currentTouch);
                return;
            }
        }
        TriggerDrag();
    }

    private void TriggerSwipe(Vector2 currentTouch)
    {
        State = InputStates.Swipe;
        Swiped?.Invoke(SwipeDirection(currentTouch));
    }

    private void TriggerDrag()
    {
        // Without a drag listener under the finger, and when not already dragging, the state
        // becomes Move; from Move it never becomes Drag later in the same gesture.
        if(Singleton<PlayerInput>.instance.GetInputListener<DragListener>(CurrentTouchPosition) == null && State != InputStates.Drag)
        {
            State = InputStates.Move;
            return;
        }
        // Dragged fires on every moving frame while in Drag.
        if (State != InputStates.Move)
        {
            State = InputStates.Drag;
            Dragged?.Invoke();
        }
    }

    private void TriggerPinch(Vector2 P1, Vector2 P2)
    {
        PinchListener target = Singleton<PlayerInput>.instance.GetInputListener<PinchListener>(P1);
        PinchListener target2 = Singleton<PlayerInput>.instance.GetInputListener<PinchListener>(P2);

        // Both points must hit the same pinch listener.
        if (target != null && target == target2)
        {
            State = InputStates.Pinch;
        }
    }

    private void UpdatePinch(Vector2 P1, Vector2 P2)
    {
        float pinchDistance = Vector2.Distance(P1, P2);

        if (previousPinchDistance != 0)
        {
            // Example: a distance of 120 and then 150 gives Pinched(30); spreading the points is
            // positive and closing them is negative.
            Pinched?.Invoke(pinchDistance - previousPinchDistance);
        }

        previousPinchDistance = pinchDistance;
    }

    private void OnRelease(Vector2 pos)
    {
        switch (State)
        {
            case InputStates.Tap:
                TapListener tapListener = Singleton<PlayerInput>.instance.GetInputListener<TapListener>(pos);

                if (tapListener != null)
                {
                    if (tapListener.InputSettings.tapOnRelease)
                    {
                        Tapped?.Invoke();
                    }
                }
                break;

            case InputStates.Move:
            case InputStates.Drag:
                SwipeListener swipeListener = Singleton<PlayerInput>.instance.GetInputListener<SwipeListener>(TapStartPosition);

                if (swipeListener != null)
                {
                    // Direction is measured from the press position to the release position.
                    if (swipeListener.InputSettings.swipeOnRelease && TouchIsSwipe())
                    {
                        Swiped?.Invoke(SwipeDirection(pos));
                    }
                }
                break;
            case InputStates.Pinch:
                // Reset so that the next pinch's first sample emits nothing.
                previousPinchDistance = 0;
                break;
        }

        // Long-tap detection ends on any release, but double-tap detection survives so that a
        // second press can match.
        detectingLongTap = false;
        Released?.Invoke();
        State = InputStates.Idle;
    }

    private void ClockLongtapTimer()
    {
        if (longtapTimer.Expired)
        {
            // Leaving the Tap state stops TriggerLongtap from being reached again, so the event
            // fires once per press.
            State = InputStates.LongTap;
            LongTapped?.Invoke();
        }
    }

    private void ClockDoubletapTimer()
    {
        if (doubletapTimer.Expired)
        {
            detectingDoubleTap = false;
        }
    }

    private bool TouchIsSwipe()
    {
        SwipeListener swipeListener = Singleton<PlayerInput>.instance.GetInputListener<SwipeListener>(TapStartPosition);
        if (swipeListener != null)
        {
            // Example with a threshold of 100: moves of 60 and then 70 px give 60, which decays to
            // 40, then 110 on the second frame, which is a swipe.
            if (touchVelocity >= swipeListener.InputSettings.swipeThreshold)
            {
                return true;
            }
        }
        return false;
    }

    private Directions SwipeDirection(Vector2 currentTouch)
    {
        Vector2 dir = currentTouch - TapStartPosition;

        // The dominant axis wins and ties go to the vertical axis; for example, (30,−50) gives
        // Down, and no movement also gives Down.
        if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
        {
            if (dir.x > 0)
            {
                return Directions.Right;
            }
            else
            {
                return Directions.Left;
            }
        }
        else
        {
            if (dir.y > 0)
            {
                return Directions.Up;
            }
            else
            {
                return Directions.Down;
            }
        }
    }
}
