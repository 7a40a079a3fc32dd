/*
 * Builds a window filled by one UserControl1, seeds it with a row of value -1 in black, then runs
 * the message loop until the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication2
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form();
            var userControl = new UserControl1();
            userControl.Dock = DockStyle.Fill;
            form.Controls.Add(userControl);
            userControl.AddItem(-1, Color.Black);
            Application.Run(form);
        }
    }
}
