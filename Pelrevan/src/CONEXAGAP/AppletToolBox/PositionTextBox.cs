using System;
using System.Windows.Forms;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// Read-only text box showing the position of an axis. It subscribes to the device's
    /// PositionChanged event, which is raised on the polling thread.
    /// </summary>
    public class PositionTextBox : TextBox
    {
        #region Public Methods

        /// <summary>
        /// Shows the position in the given numeric format (e.g. "F6") of the current culture.
        /// </summary>
        public void Device_PositionChanged(int axis, double position, string format)
        {
            SetPositionText(position.ToString(format));
        }

        #endregion

        #region Private Methods

        private delegate void SetPositionTextCallback(String text);

        private void SetPositionText(String text)
        {
            if (this.InvokeRequired)
            {
                SetPositionTextCallback d = new SetPositionTextCallback(SetPositionText);
                // Queued without waiting, so the polling thread is not held by the UI thread.
                this.BeginInvoke(d, new object[] { text });
            }
            else
            {
                this.Text = text;
            }
        }

        #endregion
    }
}
