/*
 * Event argument type for modification notifications; it carries no data of its own.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Design;

namespace Pelrevan.Common.XmlViewer
{
public class ModifiedEvent : System.EventArgs
	{
		public ModifiedEvent()
			: base()
		{
		}
	}
}
