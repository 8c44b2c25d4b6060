using System;
using System.Windows.Forms;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// Lists the entries of a MemorizedPositionManager, newest selected; "Go To" moves each bound
    /// axis to the selected entry. Every list box sharing the manager shows the same entries.
    /// </summary>
    public partial class MemorizePositionListBox : UserControl
    {
        #region Members

        private MemorizedPositionManager m_memorizedPositionManager = null;

        private delegate void RefreshPositionsCallback();

        #endregion

        #region Constructors

        public MemorizePositionListBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The shared manager whose entries are listed.
        /// </summary>
        public MemorizedPositionManager MemorizedPositionManager
        {
            set
            {
                if (m_memorizedPositionManager != null)
                {
                    m_memorizedPositionManager.ListChanged -= RefreshPositions;
                }
                m_memorizedPositionManager = value;
                if (m_memorizedPositionManager != null)
                {
                    m_memorizedPositionManager.ListChanged += RefreshPositions;
                }
                RefreshPositions();
            }
        }

        /// <summary>
        /// Index of the selected entry, -1 for none.
        /// </summary>
        public int SelectedIndex
        {
            get { return comboBoxPositions.SelectedIndex; }
            set { comboBoxPositions.SelectedIndex = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refills the list from the manager and selects the newest entry.
        /// </summary>
        private void RefreshPositions()
        {
            if (comboBoxPositions.InvokeRequired)
            {
                RefreshPositionsCallback d = new RefreshPositionsCallback(RefreshPositions);
                comboBoxPositions.BeginInvoke(d);
            }
            else
            {
                comboBoxPositions.BeginUpdate();
                comboBoxPositions.Items.Clear();
                if (m_memorizedPositionManager != null)
                {
                    foreach (MemorizedPositionManager.MemorizePosition position in m_memorizedPositionManager.Positions)
                    {
                        comboBoxPositions.Items.Add(position);
                    }
                }
                comboBoxPositions.SelectedIndex = comboBoxPositions.Items.Count - 1;
                comboBoxPositions.EndUpdate();
                buttonGoTo.Enabled = comboBoxPositions.Items.Count > 0;
            }
        }

        private void buttonGoTo_Click(object sender, EventArgs e)
        {
            if (m_memorizedPositionManager != null && comboBoxPositions.SelectedIndex >= 0)
            {
                m_memorizedPositionManager.MoveToPosition(comboBoxPositions.SelectedIndex);
            }
        }

        #endregion
    }
}
