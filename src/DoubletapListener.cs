/// <summary>
/// Marks an object to receive double-tap gestures through its onTrigger event.
/// </summary>
public class DoubletapListener : InputListenerComponent
{
}
