using System;
using System.Windows.Forms;

namespace OBRIDOR
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Blocks on the message loop until frmMain closes, then the process ends.
            Application.Run(new frmMain());
        }
    }
} 
