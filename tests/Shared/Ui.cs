using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Pelrevan.Tests
{
    /// <summary>
    /// Drives Windows Forms from a test: pumps the message loop and raises a control's handlers.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Pumps messages until done is true or 10 s have passed; returns done.
        /// </summary>
        public static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Calls the control's private event handler, as Windows Forms would.
        /// </summary>
        public static void Raise(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }
    }
}
