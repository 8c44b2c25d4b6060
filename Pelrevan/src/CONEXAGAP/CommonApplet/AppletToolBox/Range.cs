/*
 * Holds a numeric interval as two doubles, built from ints, doubles, two culture-formatted
 * strings, or one semicolon-separated string through Parse; values are stored as given.
 */
using System;

namespace Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox
{
    /// <summary>
    /// A numeric interval with a minimum and a maximum.
    /// </summary>
    public class Range
    {
        private double m_minimum;
        private double m_maximum;

        public double Minimum
        {
            get { return m_minimum; }
            set { m_minimum = value; }
        }

        public double Maximum
        {
            get { return m_maximum; }
            set { m_maximum = value; }
        }

        public Range(int minimum, int maximum)
        {
            m_minimum = minimum;
            m_maximum = maximum;
        }

        public Range(double minimum, double maximum)
        {
            m_minimum = minimum;
            m_maximum = maximum;
        }

        public Range(string strMinimum, string strMaximum)
        {
            // Parsing uses the current culture, so under a comma-decimal culture "1,5" reads as
            // 1.5.
            m_minimum = Convert.ToDouble(strMinimum, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            m_maximum = Convert.ToDouble(strMaximum, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
        }

        public static Range Parse(string value)
        {
            // This 0..0 range is returned whenever the split does not give exactly two parts, e.g.
            // "1;2;3" or "5".
            Range range = new Range(0d, 0d);
            string[] values = value.Split(';');
            if (2 == values.Length)
            {
				// "1;2" gives Minimum 1 and Maximum 2; a part that is not a number throws
				// FormatException.
				range.Minimum   = Convert.ToDouble(values[0], System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
				range.Maximum   = Convert.ToDouble(values[1], System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
            }
            return range;
        }
    }
}
