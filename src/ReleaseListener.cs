/// <summary>
/// Marks an object to receive touch-release gestures through its onTrigger event.
/// </summary>
public class ReleaseListener : InputListenerComponent
{
}
