// Stand-in for Windows Forms' MessageBox, which does not load beside MonoGame in a .NET process on
// Linux. Only the member the game calls: the text goes to standard error instead of a dialog.
namespace System.Windows.Forms
{
    static class MessageBox
    {
        public static void Show(string text)
        {
            Console.Error.WriteLine(text);
        }
    }
}
