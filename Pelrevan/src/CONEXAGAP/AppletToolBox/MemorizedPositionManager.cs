using System;
using System.Collections.Generic;
using System.Globalization;
using Pelrevan.CONEXAGAP.AppletFormInterface;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// Rolling buffer of memorized positions shared by every MemorizePositionListBox of an applet.
    /// Each entry holds one value per axis; going to an entry moves each axis bound through
    /// initializeInterface to its stored value.
    /// </summary>
    public class MemorizedPositionManager
    {
        #region Types

        public delegate void PositionsChangedHandler();

        /// <summary>
        /// One memorized position: its name and the value of each axis (null where the axis had
        /// none).
        /// </summary>
        public class MemorizePosition
        {
            private string m_name;
            private double?[] m_values;

            internal MemorizePosition(string name, double?[] values)
            {
                m_name = name;
                m_values = values;
            }

            public string Name
            {
                get { return m_name; }
            }

            /// <summary>
            /// The axis values in axis order, separated by "; ", in the invariant culture, e.g.
            /// "0.125; -0.5". An axis without a value leaves its place empty.
            /// </summary>
            public string PointStr
            {
                get
                {
                    string[] values = new string[m_values.Length];
                    for (int axis = 0; axis < m_values.Length; axis++)
                    {
                        values[axis] = m_values[axis].HasValue ? m_values[axis].Value.ToString("R", CultureInfo.InvariantCulture) : string.Empty;
                    }
                    return string.Join(c_valueSeparator + " ", values);
                }
            }

            internal double?[] Values
            {
                get { return m_values; }
            }

            public override string ToString()
            {
                return string.Format("{0} ({1})", m_name, PointStr);
            }
        }

        #endregion

        #region Members

        private const int c_defaultMaxMemorizePosition = 10;
        private const string c_namePrefix = "P";
        private const char c_entrySeparator = '|';
        private const char c_nameSeparator = '=';
        private const char c_valueSeparator = ';';
        private const string c_moveAbsoluteCommand = "PA";

        private int m_nbAxes;
        private int m_maxMemorizePosition = c_defaultMaxMemorizePosition;
        private int m_nextNumber = 1;
        private List<MemorizePosition> m_positions = new List<MemorizePosition>();
        private IMoveableDeviceInterface[] m_devices;

        /// <summary>
        /// Raised when a position is added, so the applet can store ConfigurationString.
        /// </summary>
        public event PositionsChangedHandler Changed;

        /// <summary>
        /// Raised whenever the entries change (added, loaded or dropped), so the list boxes refresh.
        /// </summary>
        internal event PositionsChangedHandler ListChanged;

        #endregion

        #region Constructors

        public MemorizedPositionManager(int nbAxes)
        {
            m_nbAxes = nbAxes;
            m_devices = new IMoveableDeviceInterface[nbAxes];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Depth of the rolling buffer: past it, the oldest entries are dropped.
        /// </summary>
        public int MaxMemorizePosition
        {
            get { return m_maxMemorizePosition; }
            set
            {
                m_maxMemorizePosition = value;
                if (DropOldest())
                {
                    OnListChanged();
                }
            }
        }

        /// <summary>
        /// The buffer as one string, oldest entry first: "P1=0.1; 0.2|P2=0.3; 0.4". Setting it
        /// replaces the entries (keeping the newest MaxMemorizePosition) without raising Changed.
        /// </summary>
        public string ConfigurationString
        {
            get
            {
                string[] entries = new string[m_positions.Count];
                for (int index = 0; index < m_positions.Count; index++)
                {
                    entries[index] = m_positions[index].Name + c_nameSeparator + m_positions[index].PointStr;
                }
                return string.Join(c_entrySeparator.ToString(), entries);
            }
            set
            {
                m_positions.Clear();
                m_nextNumber = 1;
                foreach (string entry in (value ?? string.Empty).Split(new char[] { c_entrySeparator }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int separatorIndex = entry.IndexOf(c_nameSeparator);
                    if (separatorIndex < 0)
                    {
                        continue;
                    }
                    string name = entry.Substring(0, separatorIndex).Trim();
                    string[] fields = entry.Substring(separatorIndex + 1).Split(c_valueSeparator);
                    double?[] values = new double?[m_nbAxes];
                    for (int axis = 0; axis < m_nbAxes && axis < fields.Length; axis++)
                    {
                        double number;
                        if (double.TryParse(fields[axis].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        {
                            values[axis] = number;
                        }
                    }
                    m_positions.Add(new MemorizePosition(name, values));

                    // New names continue after the highest loaded one.
                    int loadedNumber;
                    if (name.StartsWith(c_namePrefix) && int.TryParse(name.Substring(c_namePrefix.Length), out loadedNumber) && loadedNumber >= m_nextNumber)
                    {
                        m_nextNumber = loadedNumber + 1;
                    }
                }
                DropOldest();
                OnListChanged();
            }
        }

        /// <summary>
        /// The entries, oldest first.
        /// </summary>
        internal List<MemorizePosition> Positions
        {
            get { return m_positions; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds an axis to the device that moves it; null unbinds it.
        /// </summary>
        public void initializeInterface(int axis, IMoveableDeviceInterface device)
        {
            m_devices[axis] = device;
        }

        /// <summary>
        /// Memorizes a position (axis index to value) as a new entry, dropping the oldest past
        /// MaxMemorizePosition, and raises Changed.
        /// </summary>
        public MemorizePosition AddPosition(Dictionary<int, double> positions)
        {
            double?[] values = new double?[m_nbAxes];
            foreach (KeyValuePair<int, double> position in positions)
            {
                values[position.Key] = position.Value;
            }
            MemorizePosition memorizePosition = new MemorizePosition(c_namePrefix + m_nextNumber, values);
            m_nextNumber++;
            m_positions.Add(memorizePosition);
            DropOldest();

            OnListChanged();
            if (Changed != null)
            {
                Changed();
            }
            return memorizePosition;
        }

        /// <summary>
        /// Moves each bound axis to its value in the entry at index; axes without a device or a
        /// value stay where they are.
        /// </summary>
        internal void MoveToPosition(int index)
        {
            double?[] values = m_positions[index].Values;
            for (int axis = 0; axis < m_nbAxes; axis++)
            {
                if (m_devices[axis] != null && values[axis].HasValue)
                {
                    m_devices[axis].MoveAbsolute(values[axis].Value);
                    // A refused target is logged by the device's own check.
                    m_devices[axis].CheckErrorInCommand(string.Empty, string.Empty, string.Empty, c_moveAbsoluteCommand);
                }
            }
        }

        /// <summary>
        /// Drops the oldest entries past MaxMemorizePosition; returns true when any was dropped.
        /// </summary>
        private bool DropOldest()
        {
            int excess = m_positions.Count - Math.Max(m_maxMemorizePosition, 0);
            if (excess <= 0)
            {
                return false;
            }
            m_positions.RemoveRange(0, excess);
            return true;
        }

        private void OnListChanged()
        {
            if (ListChanged != null)
            {
                ListChanged();
            }
        }

        #endregion
    }
}
