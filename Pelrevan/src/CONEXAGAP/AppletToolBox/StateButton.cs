/*
 * Button whose caption and enabled state can be set from any thread. SetState sends each value
 * through a private setter: off the control's owning thread, the setter calls itself again there
 * through Invoke; on that thread, it assigns the property directly.
 */
using System;
using System.Windows.Forms;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    public class StateButton : Button
    {
        #region Public Methods

        //****************************************************************************
        // Method Name: SetState
        //
        // Inputs: text - the text to be displayed, use the string display as the API
        //                description says.
        //
        // Outputs: None.
        //
        // Returns: None.
        //****************************************************************************
        public void SetState(String text, Boolean enabled)
        {
            // Text is applied before Enabled, and each uses its own blocking Invoke. A caller off
            // the UI thread therefore waits for two round trips, and the button can briefly show
            // the new text with the old enabled state.
            SetStateButtonText(text);
            SetStateButtonEnable(enabled);
        }
        #endregion

        #region Private Methods

        private delegate void SetStateButtonTextCallback(String text);

        private void SetStateButtonText(String text)
        {
            if (this.InvokeRequired)
            {
                SetStateButtonTextCallback d = new SetStateButtonTextCallback(SetStateButtonText);
                // Invoke blocks until the UI thread runs the delegate; that nested call sees
                // InvokeRequired false and takes the else branch.
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.Text = text;
            }
        }

        private delegate void SetStateButtonEnableCallback(Boolean bEnabled);

        private void SetStateButtonEnable(Boolean bEnabled)
        {
            if (this.InvokeRequired)
            {
                SetStateButtonEnableCallback d = new SetStateButtonEnableCallback(SetStateButtonEnable);
                this.Invoke(d, new object[] { bEnabled });
            }
            else
            {
                this.Enabled = bEnabled;
            }
        }
        #endregion
    }
}
