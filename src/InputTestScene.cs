using UnityEngine;

/// <summary>
/// The input test scene: the game scene with a test ball in the upper part of the screen that
/// answers every gesture, an InputDebugger that logs them, and an AudioTest that plays music.
/// </summary>
public static class InputTestScene
{
    public static void Build(bool mouseInput)
    {
        InputSettings_SO inputSettings = GameScene.Build(mouseInput);

        GameObject ball = new GameObject("Test Ball");
        ball.transform.position = new Vector3(0, 3, 0);
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<BoxCollider>();
        TestBalls testBalls = ball.AddComponent<TestBalls>();
        ball.AddComponent<InputListener>().inputSettings = inputSettings;
        ball.AddComponent<TapListener>().onTrigger.AddListener(testBalls.ChangeColor);
        ball.AddComponent<SwipeListener>().onDirectionalTrigger.AddListener(testBalls.OnSwipe);
        ball.AddComponent<DragListener>().onTrigger.AddListener(testBalls.OnDrag);
        ball.AddComponent<PinchListener>().onValueTrigger.AddListener(testBalls.OnPinch);
        ball.AddComponent<LongtapListener>();
        ball.AddComponent<DoubletapListener>();
        ball.AddComponent<ReleaseListener>();

        new GameObject("InputDebugger").AddComponent<InputDebugger>();
        new GameObject("AudioTest").AddComponent<AudioTest>();
    }
}
