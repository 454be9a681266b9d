/*
 * Shows a DialogForm modally, then writes its dialog result and the key it produced to the
 * console.
 */
using System;

namespace EBM2xLauncher.Example
{
    /// <summary>
    ///DialogForm を表示し、その結果を出力する例
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var dialog = new DialogForm();
            var result = dialog.ShowDialog();
            Console.WriteLine(result + ": " + dialog.getKey());
        }
    }
}
