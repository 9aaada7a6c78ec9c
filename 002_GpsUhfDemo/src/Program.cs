/*
 * Entry point that runs FrmMain as the main window.
 */
using System;
using System.Windows.Forms;

namespace GpsUhfDemo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmMain());
        }
    }
}
