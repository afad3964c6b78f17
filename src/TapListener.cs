/// <summary>
/// Marks an object to receive single taps through its onTrigger event.
/// </summary>
public class TapListener : InputListenerComponent
{
}
