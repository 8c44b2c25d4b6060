using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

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
        /// Runs the program's Main with args on a thread of its own until its form shows ready, then
        /// closes the form as its close box does and waits for Main to return. Only Main's thread
        /// touches the windows: this one waits without pumping. Returns the closed form.
        /// </summary>
        public static Form RunMain(Type formType, string[] args, Func<Form, bool> ready)
        {
            Thread main = new Thread(() => formType.Assembly.EntryPoint.Invoke(null, new object[] { args }));
            main.Start();
            Form form = null;
            DateTime end = DateTime.Now.AddSeconds(10);
            while ((form == null || !ready(form)) && DateTime.Now < end)
            {
                Thread.Sleep(50);
                form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == formType);
            }
            Assert.True(form != null && ready(form));
            form.BeginInvoke(new Action(form.Close));
            Assert.True(main.Join(10000));
            return form;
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
