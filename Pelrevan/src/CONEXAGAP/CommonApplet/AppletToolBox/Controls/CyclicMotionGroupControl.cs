using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.CONEXAGAP.AppletToolBox;

namespace Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Controls
{
    /// <summary>
    /// Cyclic motion group: moves the axis to target 1 then target 2, once per cycle, for the given
    /// number of cycles on a worker thread, showing the current loop and target. The Stop button or
    /// StopCycle ends the run.
    /// </summary>
    public partial class CyclicMotionGroupControl : UserControl
    {
        #region Members

        private const double c_defaultTarget1 = 0;
        private const double c_defaultTarget2 = 0.1;
        private const int c_defaultNbCycles = 1;
        /// <summary>
        /// Interval in milliseconds between two reads of the polled state while a move runs.
        /// </summary>
        private const int c_checkStateInterval = 50;
        private const string c_moveAbsoluteCommand = "PA";
        private const string c_cycleStarted = "Cyclic motion started";
        private const string c_cycleEnded = "Cyclic motion ended";
        private const string c_cycleStopped = "Cyclic motion stopped";
        private const string c_cycleFailed = "Cyclic motion stopped on an error at target ";
        private const string c_invalidValues = "Cyclic motion: invalid targets or number of cycles";

        private ICyclicMotionDeviceInterface m_device = null;
        private IAppletBaseForm m_formInterface = null;

        /// <summary>
        /// State of the worker: its thread and the loop, target and status it shows.
        /// </summary>
        private ThreadInfo m_threadInfo = new ThreadInfo();
        private volatile bool m_stopCycle = false;
        private volatile bool m_cycleRunning = false;
        private bool m_enabled = true;

        // run parameters, read by the worker
        private ICyclicMotionDeviceInterface m_cycleDevice;
        private double[] m_cycleTargets;
        private int m_nbCycles;

        private delegate void SetEnabledCallback(bool bEnabled);
        private delegate void UpdateCycleStatusCallback(string currentLoop, string target, string status);

        #endregion

        #region Constructors

        public CyclicMotionGroupControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The axis moved by the cycle; null leaves Start without effect.
        /// </summary>
        public ICyclicMotionDeviceInterface Device
        {
            get { return m_device; }
            set { m_device = value; }
        }

        /// <summary>
        /// Form whose status list shows the start and end of each run.
        /// </summary>
        public IAppletBaseForm FormInterface
        {
            set { m_formInterface = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Puts the default targets and number of cycles back and clears the loop and target shown.
        /// </summary>
        public void SetDefaultValues()
        {
            textBoxTarget1.Text = c_defaultTarget1.ToString(CultureInfo.CurrentCulture);
            textBoxTarget2.Text = c_defaultTarget2.ToString(CultureInfo.CurrentCulture);
            textBoxNbCycles.Text = c_defaultNbCycles.ToString(CultureInfo.CurrentCulture);
            textBoxCurrentLoop.Text = string.Empty;
            textBoxCurrentTarget.Text = string.Empty;
        }

        /// <summary>
        /// Enables or disables the inputs and Start; can be called from the polling thread. Stop
        /// stays enabled while a run is going on, since the axis is disabled at each move.
        /// </summary>
        public void SetEnabled(bool bEnabled)
        {
            if (this.InvokeRequired)
            {
                SetEnabledCallback d = new SetEnabledCallback(SetEnabled);
                this.BeginInvoke(d, new object[] { bEnabled });
            }
            else
            {
                m_enabled = bEnabled;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Ends the run after the move in progress; the motion itself is stopped by the caller.
        /// </summary>
        public void StopCycle()
        {
            m_stopCycle = true;
        }

        private void UpdateButtons()
        {
            bool bIdle = m_enabled && !m_cycleRunning;
            textBoxTarget1.Enabled = bIdle;
            textBoxTarget2.Enabled = bIdle;
            textBoxNbCycles.Enabled = bIdle;
            buttonStartCycle.Enabled = bIdle;
            buttonStopCycle.Enabled = m_cycleRunning;
        }

        private void buttonStartCycle_Click(object sender, EventArgs e)
        {
            if (m_device == null || m_cycleRunning)
            {
                return;
            }
            double target1;
            double target2;
            int nbCycles;
            if (!double.TryParse(textBoxTarget1.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out target1) ||
                !double.TryParse(textBoxTarget2.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out target2) ||
                !int.TryParse(textBoxNbCycles.Text.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out nbCycles) ||
                nbCycles < 1)
            {
                UpdateCycleStatus(null, null, c_invalidValues);
                return;
            }

            m_cycleDevice = m_device;
            m_cycleTargets = new double[] { target1, target2 };
            m_nbCycles = nbCycles;
            m_stopCycle = false;
            m_cycleRunning = true;
            UpdateButtons();

            m_threadInfo.m_threadForCycle = new Thread(CycleMotion);
            m_threadInfo.m_threadForCycle.IsBackground = true;
            m_threadInfo.m_threadForCycle.Start();
        }

        private void buttonStopCycle_Click(object sender, EventArgs e)
        {
            StopCycle();
            if (m_cycleDevice != null)
            {
                m_cycleDevice.StopMotion();
            }
        }

        /// <summary>
        /// Worker: each cycle moves to target 1, then to target 2, each time waiting for the end of
        /// the move. A refused move or a controller error ends the run.
        /// </summary>
        private void CycleMotion()
        {
            m_threadInfo.m_listBoxStatusValue = c_cycleStarted;
            try
            {
                for (int loop = 1; loop <= m_nbCycles && !m_stopCycle; loop++)
                {
                    for (int index = 0; index < m_cycleTargets.Length && !m_stopCycle; index++)
                    {
                        m_threadInfo.m_currentLoopValue = loop.ToString(CultureInfo.CurrentCulture);
                        m_threadInfo.m_targetValue = m_cycleTargets[index].ToString(CultureInfo.CurrentCulture);
                        UpdateCycleStatus(m_threadInfo.m_currentLoopValue, m_threadInfo.m_targetValue, m_threadInfo.m_listBoxStatusValue);
                        m_threadInfo.m_listBoxStatusValue = string.Empty;

                        m_cycleDevice.MoveAbsolute(m_cycleTargets[index]);
                        if (!m_cycleDevice.CheckErrorInCommand(string.Empty, string.Empty, string.Empty, c_moveAbsoluteCommand) ||
                            !WaitEndOfMotion())
                        {
                            m_threadInfo.m_listBoxStatusValue = c_cycleFailed + m_threadInfo.m_targetValue;
                            m_stopCycle = true;
                        }
                    }
                }
                if (m_threadInfo.m_listBoxStatusValue == string.Empty)
                {
                    m_threadInfo.m_listBoxStatusValue = m_stopCycle ? c_cycleStopped : c_cycleEnded;
                }
            }
            catch (Exception ex)
            {
                m_threadInfo.m_listBoxStatusValue = c_cycleStopped + ": " + ex.Message;
            }
            m_cycleRunning = false;
            UpdateCycleStatus(null, null, m_threadInfo.m_listBoxStatusValue);
        }

        /// <summary>
        /// Waits until the polled state tells the move has ended; returns false when it tells an
        /// error or a disabled controller. The state polled before the move may still be the one
        /// read, so the first read waits for two polling intervals.
        /// </summary>
        private bool WaitEndOfMotion()
        {
            Thread.Sleep(2 * m_cycleDevice.PollingInterval + c_checkStateInterval);
            int state = m_cycleDevice.checkState();
            while (state == 2 && !m_stopCycle)
            {
                Thread.Sleep(c_checkStateInterval);
                state = m_cycleDevice.checkState();
            }
            return state != 0;
        }

        /// <summary>
        /// Shows the loop and target (when not null), adds status to the form's status list (when
        /// not empty) and updates the buttons; can be called from the worker.
        /// </summary>
        private void UpdateCycleStatus(string currentLoop, string target, string status)
        {
            if (this.InvokeRequired)
            {
                UpdateCycleStatusCallback d = new UpdateCycleStatusCallback(UpdateCycleStatus);
                this.BeginInvoke(d, new object[] { currentLoop, target, status });
            }
            else
            {
                if (currentLoop != null)
                {
                    textBoxCurrentLoop.Text = currentLoop;
                }
                if (target != null)
                {
                    textBoxCurrentTarget.Text = target;
                }
                if (!string.IsNullOrEmpty(status) && m_formInterface != null)
                {
                    m_formInterface.InsertTextInStatusListBox(status);
                }
                UpdateButtons();
            }
        }

        #endregion
    }
}
