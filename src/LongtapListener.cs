/// <summary>
/// Marks an object to receive long-tap gestures through its onTrigger event.
/// </summary>
public class LongtapListener : InputListenerComponent
{
}
