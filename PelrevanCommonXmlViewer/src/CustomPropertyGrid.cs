using System.Windows.Forms;

namespace Pelrevan.Common.XmlViewer
{
	/// <summary>
	/// PropertyGrid whose description area (the help pane below the grid) can be sized.
	/// </summary>
	public class CustomPropertyGrid : PropertyGrid
	{
		/// <summary>
		/// Height of the description area in pixels.
		/// </summary>
		public int DescriptionAreaHeight
		{
			get { return DescriptionArea.Height; }
			set { DescriptionArea.Height = value; }
		}

		/// <summary>
		/// Height of the description area in lines of the grid's font; the last one set of this
		/// and DescriptionAreaHeight wins.
		/// </summary>
		public int DescriptionAreaLineCount
		{
			get { return DescriptionArea.Height / Font.Height; }
			set { DescriptionArea.Height = value * Font.Height; }
		}

		/// <summary>
		/// The description area among the grid's own controls: a DocComment control on .NET, a
		/// Panel docked at the bottom on Mono.
		/// </summary>
		private Control DescriptionArea
		{
			get
			{
				foreach (Control control in Controls)
				{
					if (control.GetType().Name == "DocComment" || control is Panel)
					{
						return control;
					}
				}
				return null;
			}
		}
	}
}
