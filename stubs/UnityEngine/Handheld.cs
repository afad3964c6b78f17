// Stand-in for Unity's Handheld: the device can't vibrate here, so it prints "Vibrate".
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            System.Console.WriteLine("Vibrate");
        }
    }
}
