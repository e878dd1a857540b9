/*
 * Entry point that turns on visual styles and runs the OldPollutantCheck window until it closes.
 */
using System;
using System.Windows.Forms;
namespace WindowsApplication1
{
    static class Program
    {
        /// <summary>
        /// Starts the tool window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new OldPollutantCheck());
        }
    }
}
