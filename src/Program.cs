/*
 * Sets display options, then runs one form until that form closes.
 */
using System;
using System.Windows.Forms;

namespace MelleVik
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MED16Form());
        }
    }
}
