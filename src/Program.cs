/*
 * Runs the Fmain window on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace welsano
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Fmain());
        }
    }
}
