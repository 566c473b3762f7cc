/*
 * Runs MainForm in the Windows Forms message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace Gilma
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
