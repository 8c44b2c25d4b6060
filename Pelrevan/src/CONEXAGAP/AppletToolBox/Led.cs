using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// Round light drawn in OnColor or OffColor. In the blinking modes a timer swaps the two
    /// colours every BlinkInterval; in the steady modes the light shows OffColor. The properties may
    /// be set from any thread; the timer and the repaint are handled on the UI thread.
    /// </summary>
    public class Led : UserControl
    {
        #region Nested Types

        public enum LedBlinkMode
        {
            /// <summary>
            /// Steady light in OffColor; the timer is stopped.
            /// </summary>
            Off,
            /// <summary>
            /// OnColor and OffColor alternate every BlinkInterval.
            /// </summary>
            OnOff,
            /// <summary>
            /// OnColor and OffColor alternate every BlinkInterval, as OnOff.
            /// </summary>
            Blink,
            /// <summary>
            /// Steady light in OffColor, as Off.
            /// </summary>
            AlwaysOn
        }

        #endregion

        #region Private Fields

        private Color m_onColor;
        private Color m_offColor;
        private LedBlinkMode m_blinkMode;
        private TimeSpan m_blinkInterval;
        private Boolean m_isOn;
        private Timer m_blinkTimer;

        #endregion

        #region Constructors

        public Led()
        {
            m_onColor = Color.Empty;
            m_offColor = Color.Empty;
            m_blinkMode = LedBlinkMode.Off;
            m_blinkInterval = new TimeSpan(0, 0, 0, 0, 500);
            m_isOn = false;
            m_blinkTimer = new Timer();
            m_blinkTimer.Interval = (int)m_blinkInterval.TotalMilliseconds;
            m_blinkTimer.Tick += new EventHandler(m_blinkTimer_Tick);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        #endregion

        #region Public Properties

        public Color OnColor
        {
            get { return m_onColor; }
            set
            {
                m_onColor = value;
                UpdateLed();
            }
        }

        public Color OffColor
        {
            get { return m_offColor; }
            set
            {
                m_offColor = value;
                UpdateLed();
            }
        }

        public LedBlinkMode BlinkMode
        {
            get { return m_blinkMode; }
            set
            {
                m_blinkMode = value;
                UpdateLed();
            }
        }

        public TimeSpan BlinkInterval
        {
            get { return m_blinkInterval; }
            set
            {
                m_blinkInterval = value;
                UpdateLed();
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush brush = new SolidBrush(m_isOn ? m_onColor : m_offColor))
            {
                e.Graphics.FillEllipse(brush, bounds);
            }
            e.Graphics.DrawEllipse(SystemPens.ControlDark, bounds);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_blinkTimer != null))
            {
                m_blinkTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        private delegate void UpdateLedCallback();

        /// <summary>
        /// Applies mode and interval to the timer and repaints. Called from a polling thread, the
        /// update is queued on the UI thread, which owns the timer.
        /// </summary>
        private void UpdateLed()
        {
            if (this.InvokeRequired)
            {
                UpdateLedCallback d = new UpdateLedCallback(UpdateLed);
                this.BeginInvoke(d);
            }
            else
            {
                m_blinkTimer.Interval = (int)m_blinkInterval.TotalMilliseconds;
                m_blinkTimer.Enabled = (m_blinkMode == LedBlinkMode.OnOff) || (m_blinkMode == LedBlinkMode.Blink);
                if (!m_blinkTimer.Enabled)
                {
                    m_isOn = false;
                }
                this.Invalidate();
            }
        }

        private void m_blinkTimer_Tick(object sender, EventArgs e)
        {
            m_isOn = !m_isOn;
            this.Invalidate();
        }

        #endregion
    }
}
