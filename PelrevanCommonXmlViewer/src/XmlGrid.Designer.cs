#region Using

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Pelrevan.Common.XmlViewer
{
	//
	// XmlGrid - User control to inspect nodes of an XML document
	//
	public class XmlGrid : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Pelrevan.Common.XmlViewer.CustomPropertyGrid Grid;
		private System.Windows.Forms.StatusStrip fileNameStatusBar;
		private System.Windows.Forms.ToolStripStatusLabel XmlFileName;
		private System.Windows.Forms.ToolTip toolTipFileName;

		// our underlying xml document
		private XmlGridDocument _xmlGridDocument;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Designer Code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.fileNameStatusBar = new System.Windows.Forms.StatusStrip();
			this.XmlFileName = new System.Windows.Forms.ToolStripStatusLabel();
			this.Grid = new Pelrevan.Common.XmlViewer.CustomPropertyGrid();
			this.toolTipFileName = new System.Windows.Forms.ToolTip(this.components);
			this.fileNameStatusBar.SuspendLayout();
			this.SuspendLayout();
            // fileNameStatusBar
            //
            this.fileNameStatusBar.BackColor = System.Drawing.SystemColors.Control;
			this.fileNameStatusBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.fileNameStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.XmlFileName});
			this.fileNameStatusBar.Location = new System.Drawing.Point(0, 507);
			this.fileNameStatusBar.Name = "fileNameStatusBar";
			this.fileNameStatusBar.Size = new System.Drawing.Size(657, 22);
			this.fileNameStatusBar.TabIndex = 2;
			this.fileNameStatusBar.MouseHover += new System.EventHandler(this.fileNameStatusBar_MouseHover);
            // XmlFileName
            //
			this.XmlFileName.BorderStyle = Border3DStyle.SunkenInner;
			this.XmlFileName.Name = "XmlFileName";
			this.XmlFileName.Size = new System.Drawing.Size(611, 17);
			this.XmlFileName.Spring = true;
			this.XmlFileName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // Grid
            //
			this.Grid.Cursor = System.Windows.Forms.Cursors.Default;
			this.Grid.DescriptionAreaHeight = 60;
			this.Grid.DescriptionAreaLineCount = 13;
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.Location = new System.Drawing.Point(0, 0);
			this.Grid.Name = "Grid";
			this.Grid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.Grid.Size = new System.Drawing.Size(657, 507);
			this.Grid.TabIndex = 1;
            // XmlGrid
            //
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.fileNameStatusBar);
			this.Name = "XmlGrid";
			this.Size = new System.Drawing.Size(657, 529);
			this.fileNameStatusBar.ResumeLayout(false);
			this.fileNameStatusBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Code
        //
        // Constructor
        //
		[System.Security.Permissions.EnvironmentPermission( System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted=true)]
		public XmlGrid(string FilePath)
		{
			InitializeComponent();

			DisplayLocalFile(FilePath);
		}

		//
		// Display local Xml file
		//
		private void DisplayLocalFile(string FilePath)
		{
			// read the xml document
			try
			{
				XmlGridDocument doc = new XmlGridDocument(FilePath);
                if (doc == null)
                    return;
                XmlGridDocument = doc;
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("DisplayLocalFile: " + e.Message);
			}
		}

        //
        // BtnSave_Click
        //
		public void BtnSave_Click() 
		{
			XmlGridDocument.Save();
		}

		[System.Security.Permissions.EnvironmentPermission( System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted=true)]
		public void LoadFromFile(string fileName)
		{
			XmlFileName.Text = fileName;
			this._xmlGridDocument = new XmlGridDocument(fileName);
			Grid.SelectedObject = _xmlGridDocument.RootNode;
		}

		//
		// Detach the XML document from the grid
		//
		[System.Security.Permissions.EnvironmentPermission( System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted=true)]
		public void Clear()
		{
			Grid.SelectedObject = null;
			_xmlGridDocument = null;
		}

		public StatusStrip StatusBar
		{
			get { return this.fileNameStatusBar; }
		}

		[System.ComponentModel.Browsable(false)] 
		public XmlGridDocument XmlGridDocument
		{
			get { return _xmlGridDocument; }
			[System.Security.Permissions.EnvironmentPermission( System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted=true)]
			set
			{
				_xmlGridDocument = value;
				if(_xmlGridDocument != null)
				{
					XmlFileName.Text = _xmlGridDocument.FileName;
					Grid.SelectedObject = _xmlGridDocument.RootNode;
					Grid.ExpandAllGridItems();
				}
				else
					System.Windows.Forms.MessageBox.Show("_xmlGridDocument is null");
			}
		}

	    //
        // DefaultSelectedChildItem
        //
		public void DefaultSelectedChildItem(int parent, int child)
		{
			Grid.SelectedGridItem.Parent.GridItems[parent].GridItems[child].Select();
			Grid.Focus();
		}

        //
        // ResizeDescriptionArea
        //
		public void ResizeDescriptionArea(int descriptionHeight)
		{
			Grid.DescriptionAreaHeight = descriptionHeight;
		}

        //
        // fileNameStatusBar_MouseHover
        //
		private void fileNameStatusBar_MouseHover(object sender, System.EventArgs e)
		{
			toolTipFileName.SetToolTip(fileNameStatusBar, XmlFileName.Text);
		}
        #endregion
	}
}
