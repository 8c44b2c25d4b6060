using System.Globalization;

namespace Pelrevan.CONEXAGP.CommonApplet.AppletToolBox
{
	public class Range
	{
		private double m_minimum;
		private double m_maximum;

		public double Minimum
		{
			get {return m_minimum;}
			set {m_minimum = value;}
		}
		public double Maximum
		{
			get {return m_maximum;}
			set {m_maximum = value;}
		}

		// constructor for integers
		public Range(int minimum, int maximum)
		{
			m_minimum = minimum;
			m_maximum = maximum;
		}

		// constructor for double floating point
		public Range(double minimum, double maximum)
		{
			m_minimum = minimum ; 
			m_maximum = maximum ; 
		}

		// constructor for strings
		public Range (string strMinimum, string strMaximum)
		{
			// Set minium to desired decimal formatting
			m_minimum = System.Convert.ToDouble(strMinimum,CultureInfo.CurrentCulture.NumberFormat);
			//Set maximum to desired decimal formatting
			m_maximum = System.Convert.ToDouble(strMaximum,CultureInfo.CurrentCulture.NumberFormat);
		}

		/// <summary>
		/// Reads "low;high" text using the current culture, so "1,5;2,5" gives 1.5 to 2.5 where the
		/// comma is the decimal separator.
		/// </summary>
		public static Range Parse(string value)
		{
			Range range = new Range(0,0);
			string [] minMax = value.Split(';');
			// Any other count of parts, such as "5" or "1;2;3", leaves zero to zero. A part that
			// is not a number throws instead.
			if (minMax.Length == 2)
			{
				// Set minium to desired decimal formatting
				range.Minimum = System.Convert.ToDouble(minMax[0],CultureInfo.CurrentCulture.NumberFormat);
				//Set maximum to desired decimal formatting
				range.Maximum = System.Convert.ToDouble(minMax[1],CultureInfo.CurrentCulture.NumberFormat);
			}
			return range;
		}
	}
}
