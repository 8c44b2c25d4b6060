using System;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    public partial class AppletTwoAxesForm : AppletBaseForm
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
            this.tabPageMainX = new System.Windows.Forms.TabPage();
            this.tabPageMainY = new System.Windows.Forms.TabPage();
            this.tabPageTracking = new System.Windows.Forms.TabPage();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            this.memorizePositionListBox2 = new Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox();
            this.ledAppletStatusTrackingY = new Pelrevan.CONEXAGAP.AppletToolBox.StateLed();
            this.ledAppletStatusTrackingX = new Pelrevan.CONEXAGAP.AppletToolBox.StateLed();
            this.textBoxPositionY = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.textBoxPositionX = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.buttonActionY_Tracking = new Pelrevan.CONEXAGAP.AppletToolBox.StateButton();
            this.buttonActionX_Tracking = new Pelrevan.CONEXAGAP.AppletToolBox.StateButton();
            this.tabPageDiagnostics = new System.Windows.Forms.TabPage();
            this.buttonSendFileCmdsY = new System.Windows.Forms.Button();
            this.buttonSendY = new System.Windows.Forms.Button();
            this.listBoxCommandHistory = new System.Windows.Forms.ListBox();
            this.richTextBoxResponse = new System.Windows.Forms.RichTextBox();
            this.textBoxCommand = new System.Windows.Forms.TextBox();
            this.labelCmdhistotry = new System.Windows.Forms.Label();
            this.buttonSendFileCmdsX = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonSendX = new System.Windows.Forms.Button();
            this.labelResponse = new System.Windows.Forms.Label();
            this.labelCommand = new System.Windows.Forms.Label();
            this.tabPageAbout.SuspendLayout();
            this.tabPageSetUp.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageTracking.SuspendLayout();
            this.tabPageDiagnostics.SuspendLayout();
            this.SuspendLayout();

            //
            // listBoxStatus
            //
            this.listBoxStatus.Location = new System.Drawing.Point(4, 373);
            this.listBoxStatus.Margin = new System.Windows.Forms.Padding(4);
            this.listBoxStatus.Size = new System.Drawing.Size(429, 80);

            //
            // labelStatusBar
            //
            this.labelStatusBar.Location = new System.Drawing.Point(4, 455);
            this.labelStatusBar.Size = new System.Drawing.Size(462, 23);
            //
            // buttonClearListBox
            //
            this.buttonClearListBox.Location = new System.Drawing.Point(440, 372);

            //
            // tabPageAbout
            //
            this.tabPageAbout.Margin = new System.Windows.Forms.Padding(4);

            //
            // listViewAbout
            //
            this.listViewAbout.Margin = new System.Windows.Forms.Padding(2);
            this.listViewAbout.Size = new System.Drawing.Size(453, 255);
            //
            // textBoxAboutHeader
            //
            this.textBoxAboutHeader.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxAboutHeader.Size = new System.Drawing.Size(449, 62);
            //
            // tabPageSetUp
            //
            this.tabPageSetUp.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageSetUp.Padding = new System.Windows.Forms.Padding(4);
            this.tabPageSetUp.Size = new System.Drawing.Size(456, 342);
            //
            // buttonSetupSave
            //
            this.buttonSetupSave.Location = new System.Drawing.Point(370, 314);
            this.buttonSetupSave.Margin = new System.Windows.Forms.Padding(2);


            //
            // panelSetUp
            //
            this.panelSetUp.Margin = new System.Windows.Forms.Padding(2);
            this.panelSetUp.Size = new System.Drawing.Size(451, 309);
            //
            // tabControl
            //
            this.tabControl.Controls.Add(this.tabPageMainX);
            this.tabControl.Controls.Add(this.tabPageMainY);
            this.tabControl.Controls.Add(this.tabPageTracking);
            this.tabControl.Controls.Add(this.tabPageDiagnostics);
            this.tabControl.Size = new System.Drawing.Size(464, 368);
            this.tabControl.Controls.SetChildIndex(this.tabPageDiagnostics, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageTracking, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageMainY, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageMainX, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageAbout, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageSetUp, 0);


            // 
            // tabPageMainX
            // 
            this.tabPageMainX.Location = new System.Drawing.Point(4, 22);
            this.tabPageMainX.Name = "tabPageMainX";
            this.tabPageMainX.Size = new System.Drawing.Size(456, 342);
            this.tabPageMainX.TabIndex = 4;
            this.tabPageMainX.Text = "Main X";
            this.tabPageMainX.UseVisualStyleBackColor = true;
            // 
            // tabPageMainY
            // 
            this.tabPageMainY.Location = new System.Drawing.Point(4, 22);
            this.tabPageMainY.Name = "tabPageMainY";
            this.tabPageMainY.Size = new System.Drawing.Size(461, 328);
            this.tabPageMainY.TabIndex = 5;
            this.tabPageMainY.Text = "Main Y";
            this.tabPageMainY.UseVisualStyleBackColor = true;
            // 
            // tabPageTracking
            // 

            this.tabPageTracking.Controls.Add(label2);
            this.tabPageTracking.Controls.Add(label1);
            this.tabPageTracking.Controls.Add(this.memorizePositionListBox2);
            this.tabPageTracking.Controls.Add(this.ledAppletStatusTrackingY);
            this.tabPageTracking.Controls.Add(this.ledAppletStatusTrackingX);
            this.tabPageTracking.Controls.Add(this.textBoxPositionY);
            this.tabPageTracking.Controls.Add(this.textBoxPositionX);
            this.tabPageTracking.Controls.Add(this.buttonActionY_Tracking);
            this.tabPageTracking.Controls.Add(this.buttonActionX_Tracking);
            this.tabPageTracking.Location = new System.Drawing.Point(4, 22);
            this.tabPageTracking.Name = "tabPageTracking";
            this.tabPageTracking.Size = new System.Drawing.Size(461, 328);
            this.tabPageTracking.TabIndex = 6;
            this.tabPageTracking.Text = "Tracking";
            this.tabPageTracking.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 116);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(14, 13);
            label2.TabIndex = 29;
            label2.Text = "Y";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 44);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(14, 13);
            label1.TabIndex = 29;
            label1.Text = "X";
            // 
            // memorizePositionListBox2
            // 
            this.memorizePositionListBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                                                      | System.Windows.Forms.AnchorStyles.Right));
            this.memorizePositionListBox2.Location = new System.Drawing.Point(2, 304);
            this.memorizePositionListBox2.Margin = new System.Windows.Forms.Padding(4);
            this.memorizePositionListBox2.Name = "memorizePositionListBox2";
            this.memorizePositionListBox2.SelectedIndex = -1;
            this.memorizePositionListBox2.Size = new System.Drawing.Size(448, 24);
            this.memorizePositionListBox2.TabIndex = 36;
            // 
            // ledAppletStatusTrackingY
            // 
            this.ledAppletStatusTrackingY.BackColor = System.Drawing.Color.Transparent;
            this.ledAppletStatusTrackingY.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatusTrackingY.Location = new System.Drawing.Point(89, 86);
            this.ledAppletStatusTrackingY.Margin = new System.Windows.Forms.Padding(4);
            this.ledAppletStatusTrackingY.Name = "ledAppletStatusTrackingY";
            this.ledAppletStatusTrackingY.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingY.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingY.Size = new System.Drawing.Size(28, 28);
            this.ledAppletStatusTrackingY.TabIndex = 34;
            // 
            // ledAppletStatusTrackingX
            // 
            this.ledAppletStatusTrackingX.BackColor = System.Drawing.Color.Transparent;
            this.ledAppletStatusTrackingX.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatusTrackingX.Location = new System.Drawing.Point(89, 14);
            this.ledAppletStatusTrackingX.Margin = new System.Windows.Forms.Padding(4);
            this.ledAppletStatusTrackingX.Name = "ledAppletStatusTrackingX";
            this.ledAppletStatusTrackingX.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingX.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingX.Size = new System.Drawing.Size(28, 28);
            this.ledAppletStatusTrackingX.TabIndex = 35;
            // 
            // textBoxPositionY
            // 
            this.textBoxPositionY.Location = new System.Drawing.Point(6, 132);
            this.textBoxPositionY.Name = "textBoxPositionY";
            this.textBoxPositionY.ReadOnly = true;
            this.textBoxPositionY.Size = new System.Drawing.Size(80, 20);
            this.textBoxPositionY.TabIndex = 33;
            // 
            // textBoxPositionX
            // 
            this.textBoxPositionX.Location = new System.Drawing.Point(6, 60);
            this.textBoxPositionX.Name = "textBoxPositionX";
            this.textBoxPositionX.ReadOnly = true;
            this.textBoxPositionX.Size = new System.Drawing.Size(80, 20);
            this.textBoxPositionX.TabIndex = 32;
            // 
            // buttonActionY_Tracking
            // 
            this.buttonActionY_Tracking.Enabled = false;
            this.buttonActionY_Tracking.Location = new System.Drawing.Point(6, 90);
            this.buttonActionY_Tracking.Name = "buttonActionY_Tracking";
            this.buttonActionY_Tracking.Size = new System.Drawing.Size(80, 22);
            this.buttonActionY_Tracking.TabIndex = 30;
            this.buttonActionY_Tracking.Text = "Init Y";
            this.buttonActionY_Tracking.UseVisualStyleBackColor = true;
            // 
            // buttonActionX_Tracking
            // 
            this.buttonActionX_Tracking.Enabled = false;
            this.buttonActionX_Tracking.Location = new System.Drawing.Point(6, 18);
            this.buttonActionX_Tracking.Name = "buttonActionX_Tracking";
            this.buttonActionX_Tracking.Size = new System.Drawing.Size(80, 22);
            this.buttonActionX_Tracking.TabIndex = 29;
            this.buttonActionX_Tracking.Text = "Init X";
            this.buttonActionX_Tracking.UseVisualStyleBackColor = true;
            // 
            // tabPageDiagnostics
            // 
            this.tabPageDiagnostics.Controls.Add(this.buttonSendFileCmdsY);
            this.tabPageDiagnostics.Controls.Add(this.buttonSendY);
            this.tabPageDiagnostics.Controls.Add(this.listBoxCommandHistory);
            this.tabPageDiagnostics.Controls.Add(this.richTextBoxResponse);
            this.tabPageDiagnostics.Controls.Add(this.textBoxCommand);
            this.tabPageDiagnostics.Controls.Add(this.labelCmdhistotry);
            this.tabPageDiagnostics.Controls.Add(this.buttonSendFileCmdsX);
            this.tabPageDiagnostics.Controls.Add(this.buttonClear);
            this.tabPageDiagnostics.Controls.Add(this.buttonSendX);
            this.tabPageDiagnostics.Controls.Add(this.labelResponse);
            this.tabPageDiagnostics.Controls.Add(this.labelCommand);
            this.tabPageDiagnostics.Location = new System.Drawing.Point(4, 22);
            this.tabPageDiagnostics.Name = "tabPageDiagnostics";
            this.tabPageDiagnostics.Size = new System.Drawing.Size(461, 328);
            this.tabPageDiagnostics.TabIndex = 7;
            this.tabPageDiagnostics.Text = "Diagnostics";
            this.tabPageDiagnostics.UseVisualStyleBackColor = true;
            // 
            // buttonSendFileCmdsY
            // 
            this.buttonSendFileCmdsY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSendFileCmdsY.Location = new System.Drawing.Point(320, 35);
            this.buttonSendFileCmdsY.Name = "buttonSendFileCmdsY";
            this.buttonSendFileCmdsY.Size = new System.Drawing.Size(130, 22);
            this.buttonSendFileCmdsY.TabIndex = 31;
            this.buttonSendFileCmdsY.Text = "Send Command file Y";
            this.buttonSendFileCmdsY.UseVisualStyleBackColor = true;
            // 
            // buttonSendY
            // 
            this.buttonSendY.Enabled = false;
            this.buttonSendY.Location = new System.Drawing.Point(126, 35);
            this.buttonSendY.Name = "buttonSendY";
            this.buttonSendY.Size = new System.Drawing.Size(54, 22);
            this.buttonSendY.TabIndex = 30;
            this.buttonSendY.Text = "Send Y";
            this.buttonSendY.UseVisualStyleBackColor = true;
            // 
            // listBoxCommandHistory
            // 
            this.listBoxCommandHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            this.listBoxCommandHistory.FormattingEnabled = true;
            this.listBoxCommandHistory.HorizontalScrollbar = true;
            this.listBoxCommandHistory.Location = new System.Drawing.Point(13, 81);
            this.listBoxCommandHistory.Name = "listBoxCommandHistory";
            this.listBoxCommandHistory.Size = new System.Drawing.Size(417, 43);
            this.listBoxCommandHistory.TabIndex = 29;
            // 
            // richTextBoxResponse
            // 
            this.richTextBoxResponse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxResponse.BackColor = System.Drawing.Color.White;
            this.richTextBoxResponse.Location = new System.Drawing.Point(13, 158);
            this.richTextBoxResponse.Name = "richTextBoxResponse";
            this.richTextBoxResponse.ReadOnly = true;
            this.richTextBoxResponse.Size = new System.Drawing.Size(416, 159);
            this.richTextBoxResponse.TabIndex = 28;
            this.richTextBoxResponse.Text = "";
            // 
            // textBoxCommand
            // 
            this.textBoxCommand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxCommand.Location = new System.Drawing.Point(71, 10);
            this.textBoxCommand.Name = "textBoxCommand";
            this.textBoxCommand.Size = new System.Drawing.Size(379, 20);
            this.textBoxCommand.TabIndex = 22;
            // 
            // labelCmdhistotry
            // 
            this.labelCmdhistotry.Location = new System.Drawing.Point(10, 65);
            this.labelCmdhistotry.Name = "labelCmdhistotry";
            this.labelCmdhistotry.Size = new System.Drawing.Size(106, 13);
            this.labelCmdhistotry.TabIndex = 27;
            this.labelCmdhistotry.Text = "Command History :";
            // 
            // buttonSendFileCmdsX
            // 
            this.buttonSendFileCmdsX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSendFileCmdsX.Location = new System.Drawing.Point(188, 35);
            this.buttonSendFileCmdsX.Name = "buttonSendFileCmdsX";
            this.buttonSendFileCmdsX.Size = new System.Drawing.Size(131, 22);
            this.buttonSendFileCmdsX.TabIndex = 26;
            this.buttonSendFileCmdsX.Text = "Send Command file X";
            this.buttonSendFileCmdsX.UseVisualStyleBackColor = true;
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(436, 81);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(22, 236);
            this.buttonClear.TabIndex = 25;
            this.buttonClear.Text = "C\r\nL\r\nE\r\nA\r\nR";
            this.buttonClear.UseVisualStyleBackColor = true;
            // 
            // buttonSendX
            // 
            this.buttonSendX.Enabled = false;
            this.buttonSendX.Location = new System.Drawing.Point(71, 35);
            this.buttonSendX.Name = "buttonSendX";
            this.buttonSendX.Size = new System.Drawing.Size(54, 22);
            this.buttonSendX.TabIndex = 24;
            this.buttonSendX.Text = "Send X";
            this.buttonSendX.UseVisualStyleBackColor = true;
            // 
            // labelResponse
            // 
            this.labelResponse.Location = new System.Drawing.Point(10, 142);
            this.labelResponse.Name = "labelResponse";
            this.labelResponse.Size = new System.Drawing.Size(108, 13);
            this.labelResponse.TabIndex = 23;
            this.labelResponse.Text = "Response History : ";
            // 
            // labelCommand
            // 
            this.labelCommand.AutoSize = true;
            this.labelCommand.Location = new System.Drawing.Point(10, 10);
            this.labelCommand.Name = "labelCommand";
            this.labelCommand.Size = new System.Drawing.Size(63, 13);
            this.labelCommand.TabIndex = 21;
            this.labelCommand.Text = "Command : ";
            // 
            // AppletTwoAxesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(468, 479);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AppletTwoAxesForm";
            this.Controls.SetChildIndex(this.buttonClearListBox, 0);
            this.Controls.SetChildIndex(this.labelStatusBar, 0);
            this.Controls.SetChildIndex(this.listBoxStatus, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.tabPageSetUp.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageTracking.ResumeLayout(false);
            this.tabPageTracking.PerformLayout();
            this.tabPageDiagnostics.ResumeLayout(false);
            this.tabPageDiagnostics.PerformLayout();
            this.ResumeLayout(false);
        }


        #endregion

        public AppletTwoAxesForm()
            : base()
        {
            InitializeComponent();

            tabControl.TabPages.Remove(tabPageAbout);
            tabControl.TabPages.Add(tabPageAbout);
        }

        public void UpdateTabVisible(bool isX, bool isY, bool isTracking)
        {
            int currentTabIndex = 1;

            if (!isX)
            {
                if (tabControl.TabPages.Contains(tabPageMainX))
                    tabControl.TabPages.Remove(tabPageMainX);
            }
            else
            {
                if (!tabControl.TabPages.Contains(tabPageMainX))
                    tabControl.TabPages.Insert(currentTabIndex, tabPageMainX);

                currentTabIndex++;
            }

            if (!isY)
            {
                if (tabControl.TabPages.Contains(tabPageMainY))
                    tabControl.TabPages.Remove(tabPageMainY);
            }
            else
            {
                if (!tabControl.TabPages.Contains(tabPageMainY))
                    tabControl.TabPages.Insert(currentTabIndex, tabPageMainY);

                currentTabIndex++;
            }

            if ((!isX && !isY) || !isTracking)
            {
                if (tabControl.TabPages.Contains(tabPageTracking))
                    tabControl.TabPages.Remove(tabPageTracking);
            }
            else
            {
                if (!tabControl.TabPages.Contains(tabPageTracking))
                    tabControl.TabPages.Insert(currentTabIndex, tabPageTracking);

                currentTabIndex++;
            }

            if (!isX && !isY)
            {
                if (tabControl.TabPages.Contains(tabPageDiagnostics))
                    tabControl.TabPages.Remove(tabPageDiagnostics);
            }
            else
            {
                if (!tabControl.TabPages.Contains(tabPageDiagnostics))
                    tabControl.TabPages.Insert(currentTabIndex, tabPageDiagnostics);

                currentTabIndex++;
            }
        }


        #region Protected attributes
        // Position Control Managements
        protected System.Windows.Forms.TabPage tabPageMainX;
        protected System.Windows.Forms.TabPage tabPageMainY;
        protected System.Windows.Forms.TabPage tabPageTracking;
        protected MemorizePositionListBox memorizePositionListBox2;
        protected StateLed ledAppletStatusTrackingY;
        protected StateLed ledAppletStatusTrackingX;
        protected PositionTextBox textBoxPositionY;
        protected PositionTextBox textBoxPositionX;
        protected StateButton buttonActionY_Tracking;
        protected StateButton buttonActionX_Tracking;
        protected System.Windows.Forms.TabPage tabPageDiagnostics;
        protected System.Windows.Forms.Button buttonSendFileCmdsY;
        protected System.Windows.Forms.Button buttonSendY;
        protected System.Windows.Forms.ListBox listBoxCommandHistory;
        protected System.Windows.Forms.RichTextBox richTextBoxResponse;
        protected System.Windows.Forms.TextBox textBoxCommand;
        protected System.Windows.Forms.Label labelCmdhistotry;
        protected System.Windows.Forms.Button buttonSendFileCmdsX;
        protected System.Windows.Forms.Button buttonClear;
        protected System.Windows.Forms.Button buttonSendX;
        protected System.Windows.Forms.Label labelResponse;
        protected System.Windows.Forms.Label labelCommand;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Label label1;
        #endregion

        #region Constants
        public const Int32 X = 0;
        public const Int32 Y = 1;
        #endregion
    }
}
