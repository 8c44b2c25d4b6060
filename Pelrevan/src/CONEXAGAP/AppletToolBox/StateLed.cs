/*
 * LED control that adds a tooltip and thread-aware setters to the Led base. SetLedState pushes
 * colours, blink mode, interval, enabled flag and tooltip text one at a time, and each private
 * setter either assigns its property directly or, off the owning thread, calls itself again there
 * through a blocking Invoke. The designer's InitializeComponent uses the same setters for scale
 * mode, margin and name, and creates the ToolTip that SetLedStateToolTip writes to. The
 * constructor builds a ToolTipHandler bound to SetToolTip, and ToolTipDelegate hands it out.
 */
using Pelrevan.CONEXAGAP.AppletFormHandler;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    public partial class StateLed : Led
    {
        #region Private Fields

        /// <summary>
        /// Created once per instance and never replaced, so every read of ToolTipDelegate returns
        /// the same delegate instance.
        /// </summary>
        private ToolTipHandler m_ToolTipDelegate;

        #endregion

        #region Constructors

        public StateLed()
        {
            // This only binds the delegate and calls nothing yet, so it does not matter that the
            // ToolTip it will reach is created afterwards in InitializeComponent. Invoking the
            // delegate before InitializeComponent finishes would reach a null
            // toolTipControllerStatus.
            m_ToolTipDelegate = new ToolTipHandler(SetToolTip);
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Read-only; it lets code holding only a ToolTipHandler update this LED's tooltip, while
        /// SetToolTip handles marshaling to the UI thread.
        /// </summary>
        public ToolTipHandler ToolTipDelegate
        {
            get
            {
                return m_ToolTipDelegate;
            }
        }
        #endregion

        #region Public Methods

        //****************************************************************************
        // Method Name: SetLedState
        //
        // Inputs: onColor - the led colors assocaite to ture value.
        //        offColor - the led color associated to false value.
        //       blinkMode - the led blinking mode 
        //        interval - the blinking time span
        //         enabled - enabled state or not
        //
        // Outputs: None.
        //
        // Returns: None.
        //****************************************************************************
        public void SetLedState(Color onColor, Color offColor, Led.LedBlinkMode blinkMode,
            TimeSpan interval, Boolean enabled, String controllerStatus)
        {
            // These are six separate setters, each with its own blocking Invoke when called off
            // the UI thread. Observers may see a partly updated LED, for example new colours still
            // blinking in the old mode, until the last step runs.
            SetLedStateColorOn(onColor);
            SetLedStateColorOff(offColor);
            SetLedStateBlinkMode(blinkMode);
            SetLedStateBlinkInterval(interval);
            SetLedStateEnable(enabled);
            // controllerStatus, which the header above does not list, becomes the tooltip text.
            SetToolTip(controllerStatus);
        }

        public void SetToolTip(String text)
        {
            SetLedStateToolTip(text);
        }

        #endregion

        #region Private Methods
#pragma warning disable CS0618
        private delegate void SetLedStateToolTipCallback(String text);

        private void SetLedStateToolTip(String text)
        {
            // Every setter below follows this pattern: the marshaled call re-enters this method on
            // the owning thread, where InvokeRequired is false and the else branch runs.
            if (this.InvokeRequired)
            {
                SetLedStateToolTipCallback d = new SetLedStateToolTipCallback(SetLedStateToolTip);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                // Attaches the text to this control in the ToolTip created by InitializeComponent.
                toolTipControllerStatus.SetToolTip(this, text);
            }
        }

        private delegate void SetAutoScaleModeCallback(AutoScaleMode mode);

        private void SetAutoScaleMode(AutoScaleMode mode)
        {
            if (this.InvokeRequired)
            {
                SetAutoScaleModeCallback d = new SetAutoScaleModeCallback(SetAutoScaleMode);
                this.Invoke(d, new object[] { mode });
            }
            else
            {
                this.AutoScaleMode = mode;
            }
        }
#pragma warning restore CS0618
        private delegate void SetLedStateMarginCallback(Padding pad);

        private void SetLedStateMargin(Padding pad)
        {
            if (this.InvokeRequired)
            {
                SetLedStateMarginCallback d = new SetLedStateMarginCallback(SetLedStateMargin);
                this.Invoke(d, new object[] { pad });
            }
            else
            {
                this.Margin = pad;
            }
        }

        private delegate void SetLedStateNameCallback(String text);

        private void SetLedStateName(String name)
        {
            if (this.InvokeRequired)
            {
                SetLedStateNameCallback d = new SetLedStateNameCallback(SetLedStateName);
                this.Invoke(d, new object[] { name });
            }
            else
            {
                this.Name = name;
            }
        }

        private delegate void SetLedStateColorOnCallback(Color color);

        private void SetLedStateColorOn(Color color)
        {
            if (this.InvokeRequired)
            {
                SetLedStateColorOnCallback d = new SetLedStateColorOnCallback(SetLedStateColorOn);
                this.Invoke(d, new object[] { color });
            }
            else
            {
                // OnColor, OffColor, BlinkMode and BlinkInterval are inherited from Led; these
                // setters assign them only on the owning thread.
                OnColor = color;
            }
        }

        private delegate void SetLedStateColorOffCallback(Color color);

        private void SetLedStateColorOff(Color color)
        {
            if (this.InvokeRequired)
            {
                SetLedStateColorOffCallback d = new SetLedStateColorOffCallback(SetLedStateColorOff);
                this.Invoke(d, new object[] { color });
            }
            else
            {
                OffColor = color;
            }
        }

        private delegate void SetLedStateBlinkModeCallback(Led.LedBlinkMode mode);

        private void SetLedStateBlinkMode(Led.LedBlinkMode mode)
        {
            if (this.InvokeRequired)
            {
                SetLedStateBlinkModeCallback d = new SetLedStateBlinkModeCallback(SetLedStateBlinkMode);
                this.Invoke(d, new object[] { mode });
            }
            else
            {
                BlinkMode = mode;
            }
        }

        private delegate void SetLedStateBlinkIntervalCallback(TimeSpan interval);

        private void SetLedStateBlinkInterval(TimeSpan interval)
        {
            if (this.InvokeRequired)
            {
                SetLedStateBlinkIntervalCallback d = new SetLedStateBlinkIntervalCallback(SetLedStateBlinkInterval);
                this.Invoke(d, new object[] { interval });
            }
            else
            {
                BlinkInterval = interval;
            }
        }

        private delegate void SetLedStateEnableCallback(Boolean bEnabled);
        private void SetLedStateEnable(Boolean bEnabled)
        {
            if (this.InvokeRequired)
            {
                SetLedStateEnableCallback d = new SetLedStateEnableCallback(SetLedStateEnable);
                this.Invoke(d, new object[] { bEnabled });
            }
            else
            {
                // SetLedState's enabled argument ends here, as this LED's Control.Enabled.
                this.Enabled = bEnabled;
            }
        }
        #endregion
    }
}
