/// <summary>
/// Marks an object to receive drag gestures; PlayerInput keeps it as the target until release.
/// </summary>
public class DragListener : InputListenerComponent
{
}
