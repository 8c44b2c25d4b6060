/*
 * Shows and controls one axis of a motion device: the position on a slider and text box, the
 * current end-of-run limits, entry boxes for new limits, and a button whose action follows the
 * controller state. The host calls initializeInterface with an axis index and a device. The Device
 * property then moves the event subscriptions from the old axis to the new one and hands that axis
 * to the incremental and cyclic motion groups. Controller-state events set the LED, the button
 * text and which groups are enabled, and buttonInitialize_Click later picks its command from that
 * same text. Each state update is also passed to ButtonStateChanged and LedStateChanged
 * subscribers, and small helpers marshal control updates to the UI thread.
 */
using Pelrevan.CONEXAGAP.AppletFormHandler;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.CONEXAGAP.AppletToolBox;
using Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Controls;
using Pelrevan.CONEXAGAP.Properties;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Pelrevan.CONEXAGAP
{   
    /// <summary>
    /// User control containing the entire GUI of the Applet
    /// </summary>
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// Fixed-point format with four decimals, so a limit of -12.5 is shown as "-12.5000" in a
        /// culture that uses a period.
        /// </summary>
        private const string STR_FORMAT_DOUBLE = "F4";
        /// <summary>
        /// Delegate types that let the Set* helpers call themselves again on the UI thread through
        /// Invoke.
        /// </summary>
        private delegate void SetButtonInitializeEnableCallback(bool bEnabled, String text);
        private delegate void SetGroupBoxCurrentValuesEnableCallback(bool bEnabled);
        private delegate void SetTextBoxPositionCallback(String text);
        /// <summary>
        /// Host form used for the status list, the status bar and logging; the handlers use it
        /// directly, so it must be set before device events or clicks arrive.
        /// </summary>
        private IAppletBaseForm m_formInterface = null;
        private DeviceInterface m_Device = null;
        /// <summary>
        /// Write-only; the same form is also passed on to the cyclic motion group.
        /// </summary>
        public IAppletBaseForm FormInterface
        {
            set
            {
                m_formInterface = value;
                groupBoxCMotion.FormInterface = value;
            }
        }
        /// <summary>
        /// Only initializeInterface sets this, because the setter depends on m_index naming the
        /// right axis both when it detaches and when it attaches.
        /// </summary>
        public DeviceInterface Device
        {
            private set
            {
                if (m_Device != null)
                {
                    m_Device.ControllerStateChanged -= Device_ControllerStateChanged;
                    // Handlers are detached from the axis at the current m_index, so the index
                    // must still name the axis they were attached to; initializeInterface detaches
                    // them before it sets the new m_index.
                    m_Device.m_Axis[m_index].LimitChanged -= Device_LimitChanged;
                    m_Device.m_Axis[m_index].PositionChanged -= Device_PositionChanged;
                    m_Device.m_Axis[m_index].PositionChanged -= textBoxPosition.Device_PositionChanged;
                }
                m_Device = value;
                if (m_Device != null)
                {
                    // The axis is chosen by m_index; because of the as casts, a group gets null
                    // when the axis does not implement that group's interface.
                    groupBoxIMotion.Device = m_Device.m_Axis[m_index] as IMoveableDeviceInterface;
                    groupBoxCMotion.Device = m_Device.m_Axis[m_index] as ICyclicMotionDeviceInterface;
                    // The controller-state event comes from the device rather than the axis, and
                    // its handler does not read the axis argument; position changes feed both the
                    // slider handler here and the position text box's own handler.
                    m_Device.ControllerStateChanged += new ChangedStateHandler(Device_ControllerStateChanged);
                    m_Device.m_Axis[m_index].LimitChanged += new ChangedLimitHandler(Device_LimitChanged);
                    m_Device.m_Axis[m_index].PositionChanged += new ChangedPositionHandler(Device_PositionChanged);
                    m_Device.m_Axis[m_index].PositionChanged += new ChangedPositionHandler(textBoxPosition.Device_PositionChanged);
                }
                else
                {
                    groupBoxIMotion.Device = null;
                    groupBoxCMotion.Device = null;
                }
            }
            get
            {
                return m_Device;
            }
        }
        /// <summary>
        /// Axis indices; initializeInterface matches them against the device's U and V members to
        /// seed the limit display.
        /// </summary>
        private const int U = 0;
        private const int V = 1;
        /// <summary>
        /// Index into m_Device.m_Axis for the axis this control shows; only initializeInterface
        /// changes it.
        /// </summary>
        private int m_index = 0;
        /// <summary>
        /// Text of the last recognised controller state, passed to LED subscribers and to the LED
        /// tooltip; it stays empty until a state is recognised.
        /// </summary>
        private string m_instrumentStateVal = string.Empty;
        private string m_statusVal = string.Empty;
        /// <summary>
        /// Read once at construction, so SetDefaultValues does not see a later change of the
        /// current culture; NumericTextbox and the limit formatting read the culture again on each
        /// call.
        /// </summary>
        private string m_strDecimalSeparator;
        private event ChangeButtonStateHandler m_eventChangeState;
        private event ChangeLedStateHandler m_eventChangeLedState;
        /// <summary>
        /// Exposes buttonInitialize_Click so a host can run the same text-based dispatch as a click
        /// on the button.
        /// </summary>
        private EventHandler m_ButtonInitializeClick = null;
        public EventHandler ButtonInitializeClick
        {
            get
            {
                return m_ButtonInitializeClick;
            }
        }
        public event VoidHandler MemorizeCurrentPosition;
        /// <summary>
        /// Custom accessors keep subscribers in the private event fields, which SetEnabled and
        /// Device_ControllerStateChanged null-check and invoke.
        /// </summary>
        public event ChangeButtonStateHandler ButtonStateChanged
        {
            add
            {
                m_eventChangeState += value;
            }
            remove
            {
                m_eventChangeState -= value;
            }
        }
        public event ChangeLedStateHandler LedStateChanged
        {
            add
            {
                m_eventChangeLedState += value;
            }
            remove
            {
                m_eventChangeLedState -= value;
            }
        }
        /// <summary>
        /// Status text set by state changes and by the Set button; this class only stores it for
        /// callers to read.
        /// </summary>
        public string StatusVal
        {
            get { return m_statusVal; }
            set { m_statusVal = value; }
        }
        /// <summary>
        /// InitializeComponent must run first, because the rest of the class works on the controls
        /// it creates.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();
            m_strDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            m_ButtonInitializeClick = buttonInitialize_Click;
        }
        /// <summary>
        /// Clearing Device first detaches the handlers from the axis at the old m_index before the
        /// index changes, and the new device then attaches at the new index. A null device, a
        /// closed device or failed communication disables the whole control and resets its
        /// displays. Otherwise the limits are shown at once instead of waiting for a LimitChanged
        /// event.
        /// </summary>
        public void initializeInterface(int numAxis, DeviceInterface dev, bool bCommOK)
        {
            Device = null;
            m_index = numAxis;
            Device = dev;
            if ((dev == null) || (!dev.IsOpened) || (!bCommOK))
            {
                SetEnabled(false);
                SetDefaultValues();
                return;
            }
            SetEnabled(true);
            // Only indices 0 and 1 seed the limits; any other index leaves the limit boxes as they
            // were. int.MinValue fills the axis argument, which Device_LimitChanged does not read.
            switch (numAxis)
            {
                case U:
                    Device_LimitChanged(int.MinValue, m_Device.U.GetLeftEndOfRun(), m_Device.U.GetRightEndOfRun());
                    break;
                case V:
                    Device_LimitChanged(int.MinValue, m_Device.V.GetLeftEndOfRun(), m_Device.V.GetRightEndOfRun());
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Each limit box shows a zero built from the cached separator, e.g. "0,0" under a comma
        /// culture. Clearing the entry boxes turns the Set button off through TextChanged. The
        /// Initialize text matches none of buttonInitialize_Click's cases, so a click does nothing
        /// until a state event renames the button.
        /// </summary>
        public void SetDefaultValues()
        {
            SetButtonInitializeEnable(true, Resources.Initialize);
            textBoxCurrMinLimit.Text = Convert.ToString(0) + m_strDecimalSeparator + Convert.ToString(0);
            textBoxCurrMaxLimit.Text = Convert.ToString(0) + m_strDecimalSeparator + Convert.ToString(0);
            SetTextBoxPosition(string.Format("0{0}0", m_strDecimalSeparator));
            textBoxMinRun.Text = "";
            textBoxMaxRun.Text = "";
            groupBoxCMotion.SetDefaultValues();
            groupBoxIMotion.SetDefaultValues();
        }
        /// <summary>
        /// Switches every group on or off, then reports the Initialize button's text and enabled
        /// flag and the LED's colours, blink settings and state text to any subscribers.
        /// </summary>
        public void SetEnabled(bool value)
        {
            SetGroupBoxCurrentValuesEnable(value);
            groupBoxInit.Enabled = value;
            groupBoxCMotion.SetEnabled(value);
            groupBoxIMotion.SetEnabled(value);
            groupBoxCPosition.Enabled = value;
            buttonInitialize.Enabled = value;
            ledAppletStatus.Enabled = value;
            if (m_eventChangeState != null)
            {
                m_eventChangeState(buttonInitialize.Text, buttonInitialize.Enabled);
            }
            if (m_eventChangeLedState != null)
            {
                m_eventChangeLedState(ledAppletStatus.OnColor, ledAppletStatus.OffColor, ledAppletStatus.BlinkMode, ledAppletStatus.BlinkInterval, ledAppletStatus.Enabled, m_instrumentStateVal);
            }
        }
        /// <summary>
        /// Only moves the slider; the position text box is updated by its own handler on the same
        /// event.
        /// </summary>
        private void Device_PositionChanged(int axis, double newPosition, string strFormat)
        {
            slideCurrentPosition.Value = newPosition;
        }
        /// <summary>
        /// Example: limits of -12.5 and 25 give "-12.5000" and "25.0000" in a period culture, and
        /// the text "-12.5000; 25.0000" is parsed into a range for the slider. The slider range is
        /// replaced only when the parsed range compares unequal to the current one. The axis
        /// argument is not read.
        /// </summary>
        private void Device_LimitChanged(int axis, double newLeftEndOfRun, double newRightEndOfRun)
        {
            string LeftEndOfRun = newLeftEndOfRun.ToString(STR_FORMAT_DOUBLE, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            string RightEndOfRun = newRightEndOfRun.ToString(STR_FORMAT_DOUBLE, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            textBoxCurrMinLimit.Text = LeftEndOfRun;
            textBoxCurrMaxLimit.Text = RightEndOfRun;
            string range = String.Format("{0}; {1}", LeftEndOfRun, RightEndOfRun);
            if (slideCurrentPosition.Range != Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Range.Parse(range))
            {
                slideCurrentPosition.Range = Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Range.Parse(range);
            }
        }
        private void Device_ControllerStateChanged(int axis, string newError, int newState)
        {
            // Raised on the polling thread: the status list and controls are updated on the
            // form's thread, which has a handle even when this tab was never shown.
            Form form = FindForm();
            // When no form contains the control, FindForm returns null and the update runs on the
            // calling thread.
            if (form != null && form.InvokeRequired)
            {
                // BeginInvoke queues the same call on the form's thread and returns at once, so
                // the polling thread does not wait for the UI update.
                form.BeginInvoke(new ChangedStateHandler(Device_ControllerStateChanged), axis, newError, newState);
                return;
            }
            try
            {
                if (!string.IsNullOrEmpty(Device.CurrentControllerError))
                {
                    m_formInterface.InsertTextInStatusListBox(Pelrevan.CONEXAGAP.Properties.Resources.Error_Positioner_Error + Device.CurrentControllerError);
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, Pelrevan.CONEXAGAP.Properties.Resources.Error_Positioner_Error + Device.CurrentControllerError);
                }
                // The checks run in this order and the first true one wins, so a device that
                // reports both moving and jogging is shown as moving. If none is true, the LED and
                // the texts keep their previous values, but the tooltip and subscriber updates
                // below are still sent with the last state text.
                if (m_Device.IsInConfiguration())
                {
                    // Configuration: a slow red blink (870 ms), limits editable, motion groups
                    // off, and the Initialize button blank and disabled, so its click handler
                    // would match no action.
                    ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 870);
                    ledAppletStatus.BlinkMode = Led.LedBlinkMode.OnOff;
                    ledAppletStatus.OnColor = Color.Red;
                    ledAppletStatus.OffColor = Color.Black;
                    m_instrumentStateVal = Resources.State_Configuration;
                    m_statusVal = Resources.Not_Initialized;
                    SetGroupBoxCurrentValuesEnable(true);
                    DisableMoveBtnFrmMainTab();
                    buttonInitialize.Enabled = false;
                    SetButtonInitializeEnable(false, " ");
                    m_formInterface.StatusBarText = m_instrumentStateVal;
                }
                else if (m_Device.IsMoving())
                {
                    // The moving, jogging and stepping states blink green twice as fast (435 ms),
                    // lock the limits and turn the Initialize button into the stop-motion action.
                    ledAppletStatus.OnColor = Color.GreenYellow;
                    ledAppletStatus.OffColor = Color.Black;
                    ledAppletStatus.BlinkMode = Led.LedBlinkMode.OnOff;
                    ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 435);
                    m_instrumentStateVal = Resources.State_Moving;
                    m_statusVal = Resources.Communicating;
                    DisableMoveBtnFrmMainTab();
                    SetGroupBoxCurrentValuesEnable(false);
                    SetButtonInitializeEnable(true, Resources.Action_StopMotion);
                    m_formInterface.StatusBarText = m_instrumentStateVal;
                }
                else if (m_Device.IsJogging())
                {
                    ledAppletStatus.OnColor = Color.GreenYellow;
                    ledAppletStatus.OffColor = Color.Black;
                    ledAppletStatus.BlinkMode = Led.LedBlinkMode.OnOff;
                    ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 435);
                    m_instrumentStateVal = Resources.State_Jogging;
                    m_statusVal = Resources.Communicating;
                    DisableMoveBtnFrmMainTab();
                    SetGroupBoxCurrentValuesEnable(false);
                    SetButtonInitializeEnable(true, Resources.Action_StopMotion);
                    m_formInterface.StatusBarText = m_instrumentStateVal;
                }
                else if (m_Device.IsStepping())
                {
                    ledAppletStatus.OnColor = Color.GreenYellow;
                    ledAppletStatus.OffColor = Color.Black;
                    ledAppletStatus.BlinkMode = Led.LedBlinkMode.OnOff;
                    ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 435);
                    m_instrumentStateVal = Resources.State_Stepping;
                    m_statusVal = Resources.Communicating;
                    DisableMoveBtnFrmMainTab();
                    SetGroupBoxCurrentValuesEnable(false);
                    SetButtonInitializeEnable(true, Resources.Action_StopMotion);
                    m_formInterface.StatusBarText = m_instrumentStateVal;
                }
                else if (m_Device.IsReady())
                {
                    // Ready sets only the blink mode and the off colour, so OnColor and
                    // BlinkInterval keep whatever an earlier state left.
                    ledAppletStatus.BlinkMode = Led.LedBlinkMode.Off;
                    ledAppletStatus.OffColor = Color.GreenYellow;
                    m_instrumentStateVal = Resources.State_Ready;
                    m_statusVal = Resources.Initialized;
                    SetGroupBoxCurrentValuesEnable(true);
                    EnableMoveBtnFrmMainTab();
                    SetButtonInitializeEnable(true, Resources.Action_Disable);
                    m_formInterface.StatusBarText = m_instrumentStateVal;
                }
                else if (m_Device.IsDisabled())
                {
                    // Disabled: a slow green blink, limits editable, motion groups off, and the
                    // button offers the enable action.
                    ledAppletStatus.OnColor = Color.GreenYellow;
                    ledAppletStatus.OffColor = Color.Black;
                    ledAppletStatus.BlinkMode = Led.LedBlinkMode.OnOff;
                    ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 870);
                    m_instrumentStateVal = Resources.State_Disable;
                    m_statusVal = Resources.Not_Initialized;
                    DisableMoveBtnFrmMainTab();
                    SetGroupBoxCurrentValuesEnable(true);
                    SetButtonInitializeEnable(true, Resources.Action_Enable);
                    m_formInterface.StatusBarText = m_instrumentStateVal;
                }
                // The tooltip text is posted to the LED's thread without waiting for it.
                ledAppletStatus.BeginInvoke(ledAppletStatus.ToolTipDelegate, m_instrumentStateVal);
                if (m_eventChangeState != null)
                {
                    m_eventChangeState(buttonInitialize.Text, buttonInitialize.Enabled);
                }
                if (m_eventChangeLedState != null)
                {
                    m_eventChangeLedState(ledAppletStatus.OnColor, ledAppletStatus.OffColor, ledAppletStatus.BlinkMode, ledAppletStatus.BlinkInterval, ledAppletStatus.Enabled, m_instrumentStateVal);
                }
            }
            catch (Exception ex)
            {
                // Any failure during the update is logged with the method name and not rethrown,
                // so the display can be left partly updated.
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodInfo.GetCurrentMethod().Name + " " + ex.Message);
            }
        }
        /// <summary>
        /// The button's current text selects the action, and Device_ControllerStateChanged sets
        /// that text from the controller state. The stop-motion text stops movement, the disable
        /// text moves the device to the disabled state and the enable text brings it back out. Any
        /// other text, such as the default Initialize, does nothing.
        /// </summary>
        private void buttonInitialize_Click(object sender, EventArgs e)
        {
            try
            {
                if (buttonInitialize.Text == Resources.Action_StopMotion)
                {
                    StopMotion();
                }
                else if (buttonInitialize.Text == Resources.Action_Disable)
                {
                    m_Device.GoToDisableState();
                    // CheckErrorInCommand gets the error prefix, the transition texts and the
                    // command resource for this step; its result is not used here.
                    m_Device.CheckErrorInCommand(MethodInfo.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution, Resources.ReadyToDisable, Resources.ReadyToDisable, Resources.Cmd_MM0);
                }
                else if (buttonInitialize.Text == Resources.Action_Enable)
                {
                    m_Device.ExitDisableState();
                    m_Device.CheckErrorInCommand(MethodInfo.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution, Resources.DisableToReady, Resources.DisableToReady, Resources.Cmd_MM1);
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in button Initialize. Message = " + ex.Message);
            }
        }
        /// <summary>
        /// Polling is paused while the limits are written and read back. It is restarted afterwards
        /// whether or not the device was ready or disabled; in any other state nothing is written.
        /// </summary>
        private void buttonSetValues_Click(object sender, EventArgs e)
        {
            m_Device.StopPolling();
            m_statusVal = Resources.Communicating;
            if (m_Device.IsReady() || m_Device.IsDisabled())
            {
                SetValues();
                GetValues();
            }
            m_Device.StartPolling();
        }
        /// <summary>
        /// Raised only when there is a subscriber; this control does not read the position itself.
        /// </summary>
        private void buttonMemorizeCurrentPosition_Click(object sender, EventArgs e)
        {
            if (MemorizeCurrentPosition != null)
            {
                MemorizeCurrentPosition();
            }
        }
        private void StopMotion()
        {
            m_Device.StopMotion();
            groupBoxCMotion.StopCycle();
        }
        /// <summary>
        /// Does the same as the stop action of the Initialize button.
        /// </summary>
        private void buttonStop_Click(object sender, EventArgs e)
        {
            StopMotion();
        }
        /// <summary>
        /// Shared by both limit entry boxes.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            EnableSetBtnFrmMainTab();
        }
        /// <summary>
        /// Both limit boxes accept a decimal separator and a minus sign.
        /// </summary>
        private void textBoxMinRun_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }
        private void textBoxMaxRun_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }
        private void SetValues()
        {
            // A limit is written only when its box is non-blank and differs from the displayed
            // current limit as text; entering "5" against "5.0000" still counts as a change. Text
            // that is no number ("-", "1-2") is not sent and shows the limit's failure text. The
            // box is cleared only on success, so a rejected value stays for correction.
            if (textBoxMinRun.Text.Trim() != string.Empty && textBoxMinRun.Text.Trim() != textBoxCurrMinLimit.Text.Trim())
            {
                double conexValue;
                if (!double.TryParse(textBoxMinRun.Text.Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out conexValue))
                {
                    m_formInterface.InsertTextInStatusListBox(Resources.Error_MinRunLimit_Set);
                }
                else
                {
                    m_Device.m_Axis[m_index].SetLeftEndOfRun(conexValue);
                    if (m_Device.CheckErrorInCommand(Resources.Error_MinRunLimit_Set, Resources.MinRunLimit_Set_Success, Resources.SetValues, Resources.Cmd_SL))
                    {
                        // Set Value Done
                        textBoxMinRun.Text = string.Empty;
                    }
                }
            }
            if (textBoxMaxRun.Text.Trim() != string.Empty && textBoxMaxRun.Text.Trim() != textBoxCurrMaxLimit.Text.Trim())
            {
                double conexValue;
                if (!double.TryParse(textBoxMaxRun.Text.Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out conexValue))
                {
                    m_formInterface.InsertTextInStatusListBox(Resources.Error_MaxRunLimit_Set);
                }
                else
                {
                    m_Device.m_Axis[m_index].SetRightEndOfRun(conexValue);
                    if (m_Device.CheckErrorInCommand(Resources.Error_MaxRunLimit_Set, Resources.MaxRunLimit_Set_Success, Resources.SetValues, Resources.Cmd_SR))
                    {
                        // Set Value Done
                        textBoxMaxRun.Text = string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// Asks the selected axis to update its limits after a write.
        /// </summary>
        private void GetValues()
        {
            m_Device.m_Axis[m_index].UpdateLimits();
        }
        private void DisableMoveBtnFrmMainTab()
        {
            groupBoxCMotion.SetEnabled(false);
            groupBoxIMotion.SetEnabled(false);
        }
        private void EnableMoveBtnFrmMainTab()
        {
            groupBoxCMotion.SetEnabled(true);
            groupBoxIMotion.SetEnabled(true);
        }
        /// <summary>
        /// Set is enabled when either entry box holds non-blank text; a box holding only spaces
        /// counts as empty.
        /// </summary>
        private void EnableSetBtnFrmMainTab()
        {
            if (textBoxMinRun.Text.Trim() == string.Empty && textBoxMaxRun.Text.Trim() == string.Empty)
            {
                buttonSetValues.Enabled = false;
            }
            else
            {
                buttonSetValues.Enabled = true;
            }
        }
        /// <summary>
        /// Drops a keystroke by setting Handled. With allowDecimal, digits, control keys such as
        /// Backspace, the minus sign and the culture's decimal separator pass, but a second
        /// separator is refused: typing "." into "1.5" under a period culture is dropped. A minus
        /// sign is accepted at any position and any number of times. Without allowDecimal the
        /// separator is refused as well.
        /// </summary>
        private void NumericTextbox(object sender, KeyPressEventArgs e, bool allowDecimal)
        {
            if (allowDecimal)
            {
                string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
                {
                }
                else
                {
                    if ((e.KeyChar.ToString() != sep) && (e.KeyChar != '-'))
                    {
                        e.Handled = true;
                    }
                }
                // Checked apart from the filter above, because the separator passes that filter.
                if (e.KeyChar.ToString() == sep)
                {
                    if ((sender as TextBox).Text.IndexOf(sep) > -1)
                    {
                        e.Handled = true;
                    }
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '-'))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Called from a thread other than the control's, Invoke blocks the caller until the call,
        /// run again on the UI thread, has set the text.
        /// </summary>
        private void SetTextBoxPosition(String text)
        {
            if (textBoxPosition.InvokeRequired)
            {
                SetTextBoxPositionCallback d = new SetTextBoxPositionCallback(SetTextBoxPosition);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                textBoxPosition.Text = text;
            }
        }
        /// <summary>
        /// Same marshalling pattern, so the enabled flag and the text change together on the UI
        /// thread.
        /// </summary>
        private void SetButtonInitializeEnable(bool bEnabled, String text)
        {
            if (buttonInitialize.InvokeRequired)
            {
                SetButtonInitializeEnableCallback d = new SetButtonInitializeEnableCallback(SetButtonInitializeEnable);
                this.Invoke(d, new object[] { bEnabled, text });
            }
            else
            {
                buttonInitialize.Enabled = bEnabled;
                buttonInitialize.Text = text;
            }
        }
        /// <summary>
        /// Same marshalling pattern for the limit group box.
        /// </summary>
        private void SetGroupBoxCurrentValuesEnable(bool bEnabled)
        {
            if (groupBoxCurrentValues.InvokeRequired)
            {
                SetGroupBoxCurrentValuesEnableCallback d = new SetGroupBoxCurrentValuesEnableCallback(SetGroupBoxCurrentValuesEnable);
                this.Invoke(d, new object[] { bEnabled });
            }
            else
            {
                groupBoxCurrentValues.Enabled = bEnabled;
            }
        }
    }
}
