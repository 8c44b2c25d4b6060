using System;
using System.Globalization;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormInterface;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// Incremental motion group: the "-" and "+" buttons move the axis by the step, negative or
    /// positive, from its current position (MoveRelative).
    /// </summary>
    public partial class IncrementalMotionGroupControl : UserControl
    {
        #region Members

        private const double c_defaultStep = 0.01;
        private const string c_moveRelativeCommand = "PR";

        private IMoveableDeviceInterface m_device = null;

        private delegate void SetEnabledCallback(bool bEnabled);

        #endregion

        #region Constructors

        public IncrementalMotionGroupControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The axis moved by the buttons; null leaves the buttons without effect.
        /// </summary>
        public IMoveableDeviceInterface Device
        {
            get { return m_device; }
            set { m_device = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Puts the default step back in the step box.
        /// </summary>
        public void SetDefaultValues()
        {
            textBoxStep.Text = c_defaultStep.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Enables or disables the group; can be called from the polling thread.
        /// </summary>
        public void SetEnabled(bool bEnabled)
        {
            if (groupBoxIncrementalMotion.InvokeRequired)
            {
                SetEnabledCallback d = new SetEnabledCallback(SetEnabled);
                groupBoxIncrementalMotion.BeginInvoke(d, new object[] { bEnabled });
            }
            else
            {
                groupBoxIncrementalMotion.Enabled = bEnabled;
            }
        }

        /// <summary>
        /// Moves the axis by sign times the step in the step box (current culture).
        /// </summary>
        private void MoveStep(int sign)
        {
            if (m_device == null)
            {
                return;
            }
            double step;
            if (!double.TryParse(textBoxStep.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out step))
            {
                // Not a number: nothing is sent and the step is reset.
                SetDefaultValues();
                return;
            }
            m_device.MoveRelative(sign * step);
            // A refused step is logged by the device's own check.
            m_device.CheckErrorInCommand(string.Empty, string.Empty, string.Empty, c_moveRelativeCommand);
        }

        private void buttonNegativeStep_Click(object sender, EventArgs e)
        {
            MoveStep(-1);
        }

        private void buttonPositiveStep_Click(object sender, EventArgs e)
        {
            MoveStep(1);
        }

        #endregion
    }
}
