/*
 * Operates one motion device through a WinForms user control. The Device setter subscribes to the
 * device's state, limit, position and connection events, and the handlers mirror them into a
 * status LED, a position slider, the limit boxes and the Initialize button. initializeInterface is
 * the entry point: it assigns the device, then either disables the UI with defaults or enables it
 * and loads the end-of-run limits. Each controller state change picks LED colours, status strings,
 * enabled groups and the Initialize caption, and that caption then selects what
 * buttonInitialize_Click does. ButtonStateChanged and LedStateChanged pass the same state to a
 * host, and FormInterface must be set before state events arrive because the handlers use it
 * unchecked.
 */
using System;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox;
using Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Controls;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.CONEXAGAP.AppletToolBox;
using AppletFormHandler = Pelrevan.CONEXAGAP.AppletFormHandler;
using System.Reflection;

namespace Pelrevan.CONEXAGP
{
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// Text of the last recognized controller state. It becomes the LED tooltip, the status bar
        /// text and the last argument of LedStateChanged, and it is still empty if SetEnabled runs
        /// before any state change.
        /// </summary>
        private string m_instrumentStateVal = string.Empty;
        /// <summary>
        /// Status text written by the state handler and the Set button and exposed through
        /// StatusVal.
        /// </summary>
        private string m_statusVal = string.Empty;

        /// <summary>
        /// These delegates let the setters below call themselves again through Invoke when they are
        /// reached from a thread other than the one that created the controls.
        /// </summary>
        private delegate void SetTextBoxPositionCallback(string text);
        private delegate void SetButtonInitializeEnableCallback(bool bEnabled, string text);
        private delegate void SetGroupBoxCurrentValuesEnableCallback(bool bEnabled);
        
        /// <summary>
        /// Write-only. The cyclic motion group receives the same interface, so both report through
        /// one host form.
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
        /// Four fixed decimals: 12.5 is shown as "12.5000", using the current culture's decimal
        /// separator.
        /// </summary>
        private const string STR_FORMAT_DOUBLE = "F4";

        private IAppletBaseForm m_formInterface;

        private DeviceInterface m_Device;

        /// <summary>
        /// Read once in the constructor and used only to build the "0.0" or "0,0" placeholders in
        /// SetDefaultValues.
        /// </summary>
        private string m_strDecimalSeparator;

        /// <summary>
        /// Handlers are detached from the old device before the field is replaced, so a
        /// re-assignment never leaves a second subscription that would fire every handler twice.
        /// Null passes through to both groups.
        /// </summary>
        public DeviceInterface Device
        {
            private set
            {
                if (m_Device != null)
                {
                    m_Device.ControllerStateChanged -= new AppletFormHandler.ChangedStateHandler(Device_ControllerStateChanged);   
                    m_Device.LimitChanged -= new AppletFormHandler.ChangedLimitHandler(Device_LimitChanged);   
                    m_Device.PositionChanged -= new AppletFormHandler.ChangedPositionHandler(Device_PositionChanged);
                    // The position text box subscribes its own handler, so its text follows the
                    // device without passing through Device_PositionChanged, which only moves the
                    // slider. Removing a freshly built delegate works because delegate equality
                    // compares target and method.
                    m_Device.PositionChanged -= new AppletFormHandler.ChangedPositionHandler(textBoxPosition.Device_PositionChanged); 
                    m_Device.ConnectionChanged -= new AppletFormHandler.ChangedConnectionHandler(Device_ConnectionChanged);  
                    
                }

                m_Device = value;

                groupBoxIMotion.Device = value;
                groupBoxCMotion.Device = value;

                if (m_Device != null)
                {
                    m_Device.ControllerStateChanged += new AppletFormHandler.ChangedStateHandler(Device_ControllerStateChanged);    
                    m_Device.LimitChanged += new AppletFormHandler.ChangedLimitHandler(Device_LimitChanged);   
                    m_Device.PositionChanged += new AppletFormHandler.ChangedPositionHandler(Device_PositionChanged);
                    m_Device.PositionChanged += new AppletFormHandler.ChangedPositionHandler(textBoxPosition.Device_PositionChanged);
                    m_Device.ConnectionChanged += new AppletFormHandler.ChangedConnectionHandler(Device_ConnectionChanged);  
                }
            }
            get { return m_Device; }
        }

        /// <summary>
        /// Returns the handler stored by the constructor, so a host gets the same instance every
        /// time and can detach it later. Calling it acts on whatever caption buttonInitialize shows
        /// at that moment.
        /// </summary>
        public EventHandler ButtonInitializeClick
        {
            get
            {
                return m_ButtonInitializeClick;
            }
        }
        private EventHandler m_ButtonInitializeClick;


        /// <summary>
        /// Raised only by the Save Pos. button, and the control stores no position itself.
        /// </summary>
        private event AppletFormHandler.VoidHandler m_memorizeCurrentPosition;

        public event AppletFormHandler.VoidHandler MemorizeCurrentPosition
        {
            add
            {
                m_memorizeCurrentPosition += value;
            }
            remove
            {
                m_memorizeCurrentPosition -= value;
            }
        }

        /// <summary>
        /// Backing events for ButtonStateChanged and LedStateChanged. Both are raised at the end of
        /// SetEnabled and Device_ControllerStateChanged with the current button and LED properties.
        /// </summary>
        private event AppletFormHandler.ChangeButtonStateHandler m_eventChangeState;
        private event AppletFormHandler.ChangeLedStateHandler m_eventChangeLedState;

        public event AppletFormHandler.ChangeButtonStateHandler ButtonStateChanged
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

        public event AppletFormHandler.ChangeLedStateHandler LedStateChanged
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
        /// A host can overwrite this text, but the next controller state change or Set click
        /// replaces it.
        /// </summary>
        public string StatusVal
        {
            get
            {
                return m_statusVal;
            }
            set
            {
                m_statusVal = value;
            }
        }

        public MainControl()
        {
            InitializeComponent();

            // Captured after InitializeComponent, so a later culture change does not reach the
            // defaults. NumericTextbox and Device_LimitChanged, by contrast, read the culture on
            // every call.
            m_strDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            m_ButtonInitializeClick = new EventHandler(buttonInitialize_Click);
        }

        /// <summary>
        /// The device is assigned first, so its handlers are attached even when the UI is then
        /// disabled. The UI counts as usable only when the device is non-null, its communication is
        /// not stopped and bCommOK is true. The LED stays unchanged until the first
        /// ControllerStateChanged arrives.
        /// </summary>
        public void initializeInterface(DeviceInterface dev, Boolean bCommOK)
        {
            Device = dev;

            if (dev == null || dev.IsCommunicationStopped || !bCommOK)
            {
                SetEnabled(false);
                SetDefaultValues();
            }
            else
            {
                SetEnabled(true);
                // int.MinValue fills the axis argument, which Device_LimitChanged ignores. The
                // limits are read from the device synchronously to fill the boxes and set the
                // slider range.
                Device_LimitChanged(int.MinValue, m_Device.GetLeftEndOfRun(), m_Device.GetRightEndOfRun());
            }
        }

        /// <summary>
        /// In initializeInterface this runs after SetEnabled(false). The Initialize button's own
        /// Enabled therefore becomes true while its disabled parent group keeps it unusable, and no
        /// state event is raised for that change.
        /// </summary>
        public void SetDefaultValues()
        {
            SetButtonInitializeEnable(true, Properties.Resources.Initialize);

            // Under a comma-decimal culture these placeholders read "0,0".
            textBoxCurrMinLimit.Text = "0" + m_strDecimalSeparator + "0";
            textBoxCurrMaxLimit.Text = "0" + m_strDecimalSeparator + "0";
            SetTextBoxPosition("0" + m_strDecimalSeparator + "0");
                        
            // Clearing both inputs fires TextChanged, and EnableSetBtnFrmMainTab then disables the
            // Set button.
            textBoxMinRun.Text = "";
            textBoxMaxRun.Text = "";
            groupBoxCMotion.SetDefaultValues();
            groupBoxIMotion.SetDefaultValues();
           
        }

        /// <summary>
        /// Toggles every group, the Initialize button and the LED, then passes the result to the
        /// host. The LED colours and blink mode sent are whatever the last state change left.
        /// </summary>
        public void SetEnabled(Boolean value)
		{
			groupBoxCurrentValues.Enabled = value;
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
                m_eventChangeLedState(ledAppletStatus.OnColor, ledAppletStatus.OffColor, ledAppletStatus.BlinkMode, ledAppletStatus.BlinkInterval,ledAppletStatus.Enabled, m_instrumentStateVal);
            }
		}
		/// <summary>
		/// Toggles only the two motion groups. The next ControllerStateChanged may change them
		/// again according to the device state.
		/// </summary>
		private void Device_ConnectionChanged(Boolean isStopped)
		{
			if (isStopped == false)
			{
			    EnableMoveBtnFrmMainTab();
			}
			else
			{
				DisableMoveBtnFrmMainTab();
			}
		}

        /// <summary>
        /// Axis and format are ignored here, and only the slider moves.
        /// </summary>
        private void Device_PositionChanged(int axis, double newPosition, string strFormat)
        {
            slideCurrentPosition.Value = newPosition;
        }

        /// <summary>
        /// The slider range is parsed from the formatted strings, so it carries the four-decimal
        /// rounding: limits 0 and 25 give "0.0000; 25.0000" where the separator is a dot. The range
        /// is assigned only when the parsed value differs from the current one.
        /// </summary>
        private void Device_LimitChanged(int axis, double newLeftEndOfRun, double newRightEndOfRun)
        {
            string strLeftEndOfRun = newLeftEndOfRun.ToString(STR_FORMAT_DOUBLE, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            string strRightEndOfRun = newRightEndOfRun.ToString(STR_FORMAT_DOUBLE, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);

            textBoxCurrMinLimit.Text = strLeftEndOfRun;
            textBoxCurrMaxLimit.Text = strRightEndOfRun;
            string strRange = String.Format("{0}; {1}", strLeftEndOfRun, strRightEndOfRun);
            if (slideCurrentPosition.Range !=  Range.Parse(strRange))
            {
                slideCurrentPosition.Range = Range.Parse(strRange);
            }
        }

        /// <summary>
        /// The error text comes from Device.CurrentControllerError, not from newError. The state
        /// checks run in a fixed order (not referenced, configuration, homing, moving, ready,
        /// disabled) and the first match wins. If none matches, the LED and strings keep their
        /// previous values, but the tooltip and events are still issued. LED properties are written
        /// directly, while the button and group changes go through the Invoke-aware setters.
        /// </summary>
        private void Device_ControllerStateChanged(int axis, string newError, int newState)
        {
            if (!string.IsNullOrEmpty(Device.CurrentControllerError))
            {
                m_formInterface.InsertTextInStatusListBox(Properties.Resources.Error_Positioner_Error + Device.CurrentControllerError);
                                                  
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, Properties.Resources.Error_Positioner_Error + Device.CurrentControllerError);
                }
            }

            // Orange marks not referenced. Initialize stays available to start a home search, and
            // the motion groups are disabled.
            if (m_Device.IsNotReferenced() == true)
            {
                ledAppletStatus.BlinkMode = Led.LedBlinkMode.AlwaysOn;
                ledAppletStatus.OffColor = System.Drawing.Color.Orange;

                m_instrumentStateVal = Properties.Resources.Not_Referenced;
                m_statusVal = Properties.Resources.Not_Initialized;

				DisableMoveBtnFrmMainTab();
                
                SetGroupBoxCurrentValuesEnable(true);
                
                SetButtonInitializeEnable(true, Properties.Resources.Initialize);
                m_formInterface.StatusBarText = m_instrumentStateVal;
            }
            else if (m_Device.IsInConfiguration() == true)
            {
                // Configuration and disabled blink every 870 ms, and homing and moving blink twice
                // as fast at 435 ms.
                ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 870);
                ledAppletStatus.BlinkMode = Led.LedBlinkMode.Blink;
                ledAppletStatus.OnColor = System.Drawing.Color.Red;
                ledAppletStatus.OffColor = System.Drawing.Color.Black;

				m_instrumentStateVal = Properties.Resources.Configuration;
                m_statusVal = Properties.Resources.Not_Initialized;

			    DisableMoveBtnFrmMainTab();

                SetGroupBoxCurrentValuesEnable(true);

                // A blank caption matches none of the branches in buttonInitialize_Click, so a
                // click through ButtonInitializeClick does nothing in this state.
                SetButtonInitializeEnable(false ," ");
                m_formInterface.StatusBarText = m_instrumentStateVal;
            }
            else if (m_Device.IsHoming() == true)
            {
                ledAppletStatus.OnColor = System.Drawing.Color.GreenYellow;
                ledAppletStatus.OffColor = System.Drawing.Color.Black;
                ledAppletStatus.BlinkMode = Led.LedBlinkMode.Blink;
                ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 435);

                m_instrumentStateVal = Properties.Resources.Homing;
                m_statusVal = Properties.Resources.Communicating;
                
                DisableMoveBtnFrmMainTab();
                SetGroupBoxCurrentValuesEnable(true);
                SetButtonInitializeEnable(false," ");
                m_formInterface.StatusBarText = m_instrumentStateVal;
            }
            else if (m_Device.IsMoving() == true)
            {
                ledAppletStatus.OnColor = System.Drawing.Color.GreenYellow;
                ledAppletStatus.OffColor = System.Drawing.Color.Black;
                ledAppletStatus.BlinkMode = Led.LedBlinkMode.Blink;
                ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 435);

                m_instrumentStateVal = Properties.Resources.Moving;
                m_statusVal = Properties.Resources.Communicating;

                DisableMoveBtnFrmMainTab();
                // Moving is the only state that locks the limit group and turns Initialize into a
                // stop button.
                SetGroupBoxCurrentValuesEnable(false);
                SetButtonInitializeEnable(true, Properties.Resources.StopMotion);
                m_formInterface.StatusBarText = m_instrumentStateVal;
            }
            else if (m_Device.IsReady() == true)
            {
                ledAppletStatus.BlinkMode = Led.LedBlinkMode.AlwaysOn;

                ledAppletStatus.OffColor = System.Drawing.Color.GreenYellow;
                m_instrumentStateVal = Properties.Resources.Ready;
                m_statusVal = Properties.Resources.Initialized;

              
                // Ready is the only state here that enables the motion groups.
                EnableMoveBtnFrmMainTab();
                
                SetGroupBoxCurrentValuesEnable(true);
                
                SetButtonInitializeEnable(true, Properties.Resources.Disable);
                m_formInterface.StatusBarText = m_instrumentStateVal;
            }
			else if (m_Device.IsDisabled() == true)
			{
				ledAppletStatus.OnColor = System.Drawing.Color.GreenYellow;
				ledAppletStatus.OffColor = System.Drawing.Color.Black;
				ledAppletStatus.BlinkMode = Led.LedBlinkMode.Blink;
				ledAppletStatus.BlinkInterval = new TimeSpan(0, 0, 0, 0, 870);

				m_instrumentStateVal = Properties.Resources.Disable;
                m_statusVal = Properties.Resources.Not_Initialized;

				DisableMoveBtnFrmMainTab();

				SetGroupBoxCurrentValuesEnable(true);
                
                SetButtonInitializeEnable(true, Properties.Resources.Enable);
                m_formInterface.StatusBarText = m_instrumentStateVal;
			}

            // The tooltip update is queued through BeginInvoke, so it may apply after the events
            // below have been raised.
            ledAppletStatus.BeginInvoke(ledAppletStatus.ToolTipDelegate, new object[] { m_instrumentStateVal });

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
        /// Dispatches on the button caption that the state handler last set, so the captions act as
        /// the state machine's output. A change to the resource strings changes which branch runs.
        /// Exceptions are logged only when ConexLog exists and are otherwise swallowed.
        /// </summary>
        private void buttonInitialize_Click(object sender, EventArgs e)
        {
			try
			{
				if (buttonInitialize.Text == Properties.Resources.Initialize)
				{
                    // Polling is paused around the home search, and a 500 ms sleep on the calling
                    // thread precedes the restart.
                    m_Device.StopPolling();
				    m_Device.HomeSearch();
                    System.Threading.Thread.Sleep(500);
                    m_Device.StartPolling();
				}
				else if (buttonInitialize.Text == Properties.Resources.Disable)
				{
					m_Device.GoToDisableState();
					// The command name is built from the current method name. The result of
					// CheckErrorInCommand is ignored here, unlike in SetValues.
					m_Device.CheckErrorInCommand(MethodBase.GetCurrentMethod().Name + " " + Properties.Resources.Error_InCommandExecution, Properties.Resources.ReadyToDisable, Properties.Resources.ReadyToDisable, Properties.Resources.MM0);		
				}
				else if (buttonInitialize.Text == Properties.Resources.Enable)
				{
					m_Device.ExitDisableState();
					m_Device.CheckErrorInCommand(MethodBase.GetCurrentMethod().Name + " " + Properties.Resources.Error_InCommandExecution, Properties.Resources.DisableToReady, Properties.Resources.DisableToReady, Properties.Resources.MM1);		
				}
				else if (buttonInitialize.Text == Properties.Resources.StopMotion)
				{
				    StopMotion();
				}
			}
			catch(Exception exp)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in button Initialize. Message = " + exp.Message);
                }
            }
        }

        /// <summary>
        /// Polling stays paused for the whole send-and-read sequence. Limits are sent only in the
        /// ready or disabled state, but the status becomes Communicating either way.
        /// </summary>
        private void buttonSetValues_Click(object sender, EventArgs e)
        {
            m_Device.StopPolling();
            m_statusVal = Properties.Resources.Communicating;
            
            if (m_Device.IsReady() == true || m_Device.IsDisabled() == true)
            {
			    SetValues();
			    // UpdateLimits runs right after sending, while polling is still paused.
			    GetValues();
            }

            m_Device.StartPolling();
               
        }

        /// <summary>
        /// Stops both the device motion and the cyclic group's running cycle.
        /// </summary>
        private void StopMotion()
        {
            m_Device.StopMotion();
            groupBoxCMotion.StopCycle();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            StopMotion();
        }


        /// <summary>
        /// Shared by both input boxes: Set becomes enabled as soon as either one holds non-blank
        /// text.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            EnableSetBtnFrmMainTab();
        }

        /// <summary>
        /// Both limit boxes accept decimals and a minus sign.
        /// </summary>
        private void textBoxMinRun_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }

        private void textBoxMaxRun_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumericTextbox(sender, e, true);
        }

        /// <summary>
        /// A limit is sent only when the typed text differs from the displayed current limit as
        /// strings. Typing "5" against a shown "5.0000" still sends it. Text that is no number ("-",
        /// "1-2") is not sent and shows the limit's failure text. Each input box is cleared only
        /// when CheckErrorInCommand returns true, so a failed value stays for correction.
        /// </summary>
        private void SetValues()
        {
            double dblLeftRunLimit;
            double dblRightRunLimit;
            string strError = string.Empty;

            if (textBoxMinRun.Text.Trim() != string.Empty )
            {
                if (textBoxMinRun.Text.Trim() != textBoxCurrMinLimit.Text.Trim())
                {
                    // Float with AllowThousands under the current culture accepts a sign, exponent
                    // and group separators, so "1,234.5" parses as 1234.5 under en-US.
                    if (!double.TryParse(textBoxMinRun.Text.Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dblLeftRunLimit))
                    {
                        m_formInterface.InsertTextInStatusListBox(Properties.Resources.Error_MinRunLimit_Set);
                    }
                    else
                    {
                        m_Device.SetLeftEndOfRun(dblLeftRunLimit);

						if (m_Device.CheckErrorInCommand(Properties.Resources.Error_MinRunLimit_Set, Properties.Resources.MinRunLimit_Set_Success, Properties.Resources.SetValues, Properties.Resources.SL))
						{
							textBoxMinRun.Text = string.Empty;
						}
                    }
                }
            }
            // The maximum is handled on its own, so a failed minimum does not stop the maximum
            // from being sent.
            if ( textBoxMaxRun.Text.Trim() != string.Empty )
            {
                if (textBoxMaxRun.Text.Trim() != textBoxCurrMaxLimit.Text.Trim())
                {
                    if (!double.TryParse(textBoxMaxRun.Text.Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dblRightRunLimit))
                    {
                        m_formInterface.InsertTextInStatusListBox(Properties.Resources.Error_MaxRunLimit_Set);
                    }
                    else
                    {
                        m_Device.SetRightEndOfRun(dblRightRunLimit);
						if (m_Device.CheckErrorInCommand(Properties.Resources.Error_MaxRunLimit_Set, Properties.Resources.MaxRunLimit_Set_Success, Properties.Resources.SetValues, Properties.Resources.SR))
						{
							textBoxMaxRun.Text = string.Empty;
						}
                    }
                }
            }
            
        }

        private void GetValues()
        {
            m_Device.UpdateLimits();
        }

        /// <summary>
        /// Affects only the motion groups and leaves the limit and position groups unchanged.
        /// </summary>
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
		/// Whitespace-only text counts as empty, so "  " in both boxes keeps Set disabled.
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
        /// Called only from SetDefaultValues, and it marshals to the creating thread when needed.
        /// </summary>
        private void SetTextBoxPosition(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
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
        /// Sets the enabled state and caption together, so a click never sees a caption from one
        /// state paired with the enabled state of another.
        /// </summary>
        private void SetButtonInitializeEnable(bool bEnabled, string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (buttonInitialize.InvokeRequired)
            {
                SetButtonInitializeEnableCallback d = new SetButtonInitializeEnableCallback(SetButtonInitializeEnable);
                this.Invoke(d, new object[] { bEnabled, text});
            }
            else
            {
                buttonInitialize.Enabled = bEnabled;
                buttonInitialize.Text = text;
            }
        }

        /// <summary>
        /// Enables or disables the limit group, marshalling like the other setters.
        /// </summary>
        private void SetGroupBoxCurrentValuesEnable(bool bEnabled)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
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

        /// <summary>
        /// Passes control keys and digits, plus the culture's decimal separator and '-' when
        /// decimals are allowed. Any other key is swallowed through Handled. A second separator is
        /// rejected whenever the box already contains one, even if that text is selected and about
        /// to be replaced.
        /// </summary>
        private void NumericTextbox(object sender, KeyPressEventArgs e, bool allowDecimal)
        {
            if (allowDecimal)
            {
                string decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
                    if (e.KeyChar.ToString() != decimalSeparator && e.KeyChar != '-')
                    {
                        e.Handled = true;
                    }
                if (e.KeyChar.ToString() == decimalSeparator && (sender as TextBox).Text.IndexOf(decimalSeparator) > -1)
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == '-'))
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Raises MemorizeCurrentPosition with no arguments, and the click has no effect when
        /// nothing is subscribed.
        /// </summary>
        private void buttonMemorizeCurrentPosition_Click(object sender, EventArgs e)
        {
            if (m_memorizeCurrentPosition != null)
            {
                m_memorizeCurrentPosition();
            }
        }
    }
}
