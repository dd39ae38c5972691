// Stand-in for WPF's System.Windows.MessageBox, which cannot run under Mono. The tests and the
// stand-in game server compile the program's own files with it: each message is printed.
namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine("MessageBox: " + messageBoxText);
        }
    }
}
