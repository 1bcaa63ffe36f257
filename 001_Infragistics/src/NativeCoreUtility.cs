/*
 * Writes a message as one line to standard output through Console.
 */
namespace Infragistics
{
    public class NativeCoreUtility
    {
        public static void WriteToConsole(string message)
        {
            Console.WriteLine(message);
        }
    }
}
