using Pelrevan.CONEXAGAP.AppletToolBox;

namespace Pelrevan.CONEXAGP
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.memorizePositionListBox3 = new MemorizePositionListBox();
            this.memorizePositionListBox1 = new MemorizePositionListBox();
            this.m_trackingControl = new TrackingControl();
            this.m_mainX = new MainControl();
            this.m_mainY = new MainControl();
            this.tabPageMainX.SuspendLayout();
            this.tabPageMainY.SuspendLayout();
            this.tabPageTracking.SuspendLayout();
            this.tabPageDiagnostics.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            this.tabPageSetUp.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // memorizePositionListBox3
            // 
            this.memorizePositionListBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memorizePositionListBox3.Location = new System.Drawing.Point(0, 309);
            this.memorizePositionListBox3.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.memorizePositionListBox3.Name = "memorizePositionListBox3";
            this.memorizePositionListBox3.SelectedIndex = -1;
            this.memorizePositionListBox3.Size = new System.Drawing.Size(467, 24);
            this.memorizePositionListBox3.TabIndex = 5;
            // 
            // memorizePositionListBox1
            // 
            this.memorizePositionListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memorizePositionListBox1.Location = new System.Drawing.Point(0, 309);
            this.memorizePositionListBox1.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.memorizePositionListBox1.Name = "memorizePositionListBox1";
            this.memorizePositionListBox1.SelectedIndex = -1;
            this.memorizePositionListBox1.Size = new System.Drawing.Size(462, 24);
            this.memorizePositionListBox1.TabIndex = 7;
            // 
            // m_trackingControl
            // 
            this.m_trackingControl.Location = new System.Drawing.Point(112, 5);
            this.m_trackingControl.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.m_trackingControl.Name = "m_trackingControl";
            this.m_trackingControl.Size = new System.Drawing.Size(349, 306);
            this.m_trackingControl.TabIndex = 31;
            this.m_trackingControl.MemorizeCurrentPosition += OnMemorizeCurrentPosition;
            // 
            // m_mainX
            // 
            this.m_mainX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mainX.Location = new System.Drawing.Point(0, 0);
            this.m_mainX.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.m_mainX.Name = "m_mainX";
            this.m_mainX.Size = new System.Drawing.Size(463, 334);
            this.m_mainX.StatusVal = "";
            this.m_mainX.TabIndex = 4;
            this.m_mainX.MemorizeCurrentPosition += OnMemorizeCurrentPosition;
            // 
            // m_mainY
            // 
            this.m_mainY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mainY.Location = new System.Drawing.Point(0, 0);
            this.m_mainY.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.m_mainY.Name = "m_mainY";
            this.m_mainY.Size = new System.Drawing.Size(463, 334);
            this.m_mainY.StatusVal = "";
            this.m_mainY.TabIndex = 6;
            this.m_mainY.MemorizeCurrentPosition += OnMemorizeCurrentPosition;
            // 
            // tabPageMainX
            // 
            this.tabPageMainX.Controls.Add(this.memorizePositionListBox3);
            this.tabPageMainX.Controls.Add(this.m_mainX);
            this.tabPageMainX.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.tabPageMainX.Size = new System.Drawing.Size(463, 334);
            // 
            // tabPageMainY
            // 
            this.tabPageMainY.Controls.Add(this.memorizePositionListBox1);
            this.tabPageMainY.Controls.Add(this.m_mainY);
            this.tabPageMainY.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.tabPageMainY.Size = new System.Drawing.Size(463, 334);
            // 
            // tabPageTracking
            // 
            this.tabPageTracking.Controls.Add(this.m_trackingControl);
            this.tabPageTracking.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.tabPageTracking.Size = new System.Drawing.Size(463, 334);
            this.tabPageTracking.Controls.SetChildIndex(this.m_trackingControl, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.label1, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.label2, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.buttonActionX_Tracking, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.buttonActionY_Tracking, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.textBoxPositionX, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.textBoxPositionY, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.ledAppletStatusTrackingX, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.ledAppletStatusTrackingY, 0);
            this.tabPageTracking.Controls.SetChildIndex(this.memorizePositionListBox2, 0);
            // 
            // memorizePositionListBox2
            // 
            this.memorizePositionListBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.memorizePositionListBox2.Size = new System.Drawing.Size(462, 24);
            // 
            // textBoxPositionY
            // 
            this.textBoxPositionY.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            // 
            // textBoxPositionX
            // 
            this.textBoxPositionX.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            // 
            // tabPageDiagnostics
            // 
            this.tabPageDiagnostics.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.tabPageDiagnostics.Size = new System.Drawing.Size(463, 334);
            // 
            // buttonSendFileCmdsY
            // 
            this.buttonSendFileCmdsY.Location = new System.Drawing.Point(320, 36);
            this.buttonSendFileCmdsY.Click += new System.EventHandler(this.buttonSendFileCmdsY_Click);
            // 
            // buttonSendY
            // 
            this.buttonSendY.Click += new System.EventHandler(this.buttonSendY_Click);
            // 
            // listBoxCommandHistory
            // 
            this.listBoxCommandHistory.Size = new System.Drawing.Size(413, 56);
            this.listBoxCommandHistory.Click += new System.EventHandler(this.listBoxCommandHistory_Click);
            // 
            // richTextBoxResponse
            // 
            this.richTextBoxResponse.Size = new System.Drawing.Size(413, 162);
            this.richTextBoxResponse.TextChanged += new System.EventHandler(this.richTextBoxResponse_TextChanged);
            // 
            // textBoxCommand
            // 
            this.textBoxCommand.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.textBoxCommand.Size = new System.Drawing.Size(368, 20);
            this.textBoxCommand.TextChanged += new System.EventHandler(this.textBoxCommand_TextChanged);
            // 
            // buttonSendFileCmdsX
            // 
            this.buttonSendFileCmdsX.Location = new System.Drawing.Point(196, 36);
            this.buttonSendFileCmdsX.Click += new System.EventHandler(this.buttonSendFileCmdsX_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(431, 82);
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonSendX
            // 
            this.buttonSendX.Click += new System.EventHandler(this.buttonSendX_Click);
            // 
            // listBoxStatus
            // 
            this.listBoxStatus.Location = new System.Drawing.Point(3, 366);
            this.listBoxStatus.Size = new System.Drawing.Size(446, 80);
            // 
            // labelStatusBar
            // 
            this.labelStatusBar.Location = new System.Drawing.Point(3, 449);
            this.labelStatusBar.Size = new System.Drawing.Size(469, 23);
            // 
            // buttonClearListBox
            // 
            this.buttonClearListBox.Location = new System.Drawing.Point(451, 366);
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.tabPageAbout.Size = new System.Drawing.Size(463, 334);
            // 
            // listViewAbout
            // 
            this.listViewAbout.Location = new System.Drawing.Point(2, 68);
            this.listViewAbout.Size = new System.Drawing.Size(456, 264);
            // 
            // textBoxAboutHeader
            // 
            this.textBoxAboutHeader.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.textBoxAboutHeader.Size = new System.Drawing.Size(461, 59);
            // 
            // tabPageSetUp
            // 
            this.tabPageSetUp.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.tabPageSetUp.Padding = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.tabPageSetUp.Size = new System.Drawing.Size(463, 334);
            // 
            // buttonSetupSave
            // 
            this.buttonSetupSave.Location = new System.Drawing.Point(381, 306);
            this.buttonSetupSave.Click += new System.EventHandler(this.buttonSetupSave_Click);
            // 
            // panelSetUp
            // 
            this.panelSetUp.Size = new System.Drawing.Size(460, 297);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(1, 3);
            this.tabControl.Size = new System.Drawing.Size(471, 360);
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(473, 474);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.Name = "CONEXAGPApplet";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConexAGPApplet_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConexAGPApplet_FormClosed);
            this.Load += new System.EventHandler(this.ConexAGPApplet_Load);
            this.Controls.SetChildIndex(this.buttonClearListBox, 0);
            this.Controls.SetChildIndex(this.labelStatusBar, 0);
            this.Controls.SetChildIndex(this.listBoxStatus, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.tabPageMainX.ResumeLayout(false);
            this.tabPageMainY.ResumeLayout(false);
            this.tabPageTracking.ResumeLayout(false);
            this.tabPageTracking.PerformLayout();
            this.tabPageDiagnostics.ResumeLayout(false);
            this.tabPageDiagnostics.PerformLayout();
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.tabPageSetUp.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private MemorizePositionListBox memorizePositionListBox3;
        private MainControl m_mainX;
        private MemorizePositionListBox memorizePositionListBox1;
        private MainControl m_mainY;
        private Pelrevan.CONEXAGAP.AppletToolBox.TrackingControl m_trackingControl;
    }
}
