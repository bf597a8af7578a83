using System;
using System.Windows.Forms;

namespace DisplaySettings
{
    static class Program
    {
        /// <summary>
        /// The program's entry point: runs the display settings window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DisplaySettings());
        }
    }
}
