namespace Pelrevan.CONEXAGAP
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
            this.tabPageDiagnostics = new System.Windows.Forms.TabPage();
            this.listBoxCommandHistory = new System.Windows.Forms.ListBox();
            this.richTextBoxResponse = new System.Windows.Forms.RichTextBox();
            this.textBoxCommand = new System.Windows.Forms.TextBox();
            this.labelCmdhistotry = new System.Windows.Forms.Label();
            this.buttonSendFileCmdsX = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.labelResponse = new System.Windows.Forms.Label();
            this.labelCommand = new System.Windows.Forms.Label();
            this.tabPageTracking = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.memorizePositionListBox1 = new Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox();
            this.ledAppletStatusTrackingX = new Pelrevan.CONEXAGAP.AppletToolBox.StateLed();
            this.textBoxPositionY = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.textBoxPositionX = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.buttonActionX_Tracking = new Pelrevan.CONEXAGAP.AppletToolBox.StateButton();
            this.m_trackingControl = new Pelrevan.CONEXAGAP.AppletToolBox.TrackingControl();
            this.tabPageMainY = new System.Windows.Forms.TabPage();
            this.memorizePositionListBox2 = new Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox();
            this.m_mainV = new Pelrevan.CONEXAGAP.MainControl();
            this.tabPageMainX = new System.Windows.Forms.TabPage();
            this.memorizePositionListBox3 = new Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox();
            this.m_mainU = new Pelrevan.CONEXAGAP.MainControl();
            this.tabPageJoystick = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ledAppletStatus1_Joystick = new Pelrevan.CONEXAGAP.AppletToolBox.StateLed();
            this.buttonActionX_Joystick = new Pelrevan.CONEXAGAP.AppletToolBox.StateButton();
            this.textBoxPositionY_Joystick = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.textBoxPositionX_Joystick = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.memorizePositionListBox4 = new Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox();
            this.m_joystickControl = new Pelrevan.CONEXAGAP.AppletToolBox.JoystickControl();
            this.tabPageJog = new System.Windows.Forms.TabPage();
            this.comboBoxGamepad = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ledAppletStatus1_Jogging = new Pelrevan.CONEXAGAP.AppletToolBox.StateLed();
            this.textBoxPositionY_Jogging = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.textBoxPositionX_Jogging = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.buttonActionX_Jogging = new Pelrevan.CONEXAGAP.AppletToolBox.StateButton();
            this.labelGamepad = new System.Windows.Forms.Label();
            this.m_positionView = new Pelrevan.CONEXAGAP.AppletToolBox.PositionViewControl();
            this.tabPageAbout.SuspendLayout();
            this.tabPageSetUp.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageDiagnostics.SuspendLayout();
            this.tabPageTracking.SuspendLayout();
            this.tabPageMainY.SuspendLayout();
            this.tabPageMainX.SuspendLayout();
            this.tabPageJoystick.SuspendLayout();
            this.tabPageJog.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxStatus
            // 
            this.listBoxStatus.Location = new System.Drawing.Point(3, 370);
            this.listBoxStatus.Margin = new System.Windows.Forms.Padding(4);
            this.listBoxStatus.Size = new System.Drawing.Size(444, 80);
            // 
            // labelStatusBar
            // 
            this.labelStatusBar.Location = new System.Drawing.Point(3, 452);
            this.labelStatusBar.Size = new System.Drawing.Size(473, 23);
            // 
            // buttonClearListBox
            // 
            this.buttonClearListBox.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClearListBox.Location = new System.Drawing.Point(451, 370);
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageAbout.Size = new System.Drawing.Size(466, 335);
            // 
            // listViewAbout
            // 
            this.listViewAbout.Location = new System.Drawing.Point(4, 71);
            this.listViewAbout.Margin = new System.Windows.Forms.Padding(2);
            this.listViewAbout.Size = new System.Drawing.Size(457, 258);
            // 
            // textBoxAboutHeader
            // 
            this.textBoxAboutHeader.Location = new System.Drawing.Point(4, 3);
            this.textBoxAboutHeader.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxAboutHeader.Size = new System.Drawing.Size(457, 62);
            // 
            // tabPageSetUp
            // 
            this.tabPageSetUp.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageSetUp.Padding = new System.Windows.Forms.Padding(4);
            this.tabPageSetUp.Size = new System.Drawing.Size(468, 335);
            // 
            // buttonSetupSave
            // 
            this.buttonSetupSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSetupSave.Location = new System.Drawing.Point(385, 304);
            this.buttonSetupSave.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSetupSave.Click += new System.EventHandler(this.buttonSetupSave_Click);
            // 
            // panelSetUp
            // 
            this.panelSetUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.panelSetUp.Margin = new System.Windows.Forms.Padding(2);
            this.panelSetUp.Size = new System.Drawing.Size(459, 295);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageMainX);
            this.tabControl.Controls.Add(this.tabPageMainY);
            this.tabControl.Controls.Add(this.tabPageTracking);
            this.tabControl.Controls.Add(this.tabPageJoystick);
            this.tabControl.Controls.Add(this.tabPageJog);
            this.tabControl.Controls.Add(this.tabPageDiagnostics);
            this.tabControl.Location = new System.Drawing.Point(3, 2);
            this.tabControl.Size = new System.Drawing.Size(474, 361);
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            this.tabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyDown);
            this.tabControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyUp);
            this.tabControl.Controls.SetChildIndex(this.tabPageDiagnostics, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageJog, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageJoystick, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageTracking, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageMainY, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageMainX, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageAbout, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageSetUp, 0);
            // 
            // tabPageDiagnostics
            // 
            this.tabPageDiagnostics.BackColor = System.Drawing.Color.Transparent;
            this.tabPageDiagnostics.Controls.Add(this.listBoxCommandHistory);
            this.tabPageDiagnostics.Controls.Add(this.richTextBoxResponse);
            this.tabPageDiagnostics.Controls.Add(this.textBoxCommand);
            this.tabPageDiagnostics.Controls.Add(this.labelCmdhistotry);
            this.tabPageDiagnostics.Controls.Add(this.buttonSendFileCmdsX);
            this.tabPageDiagnostics.Controls.Add(this.buttonClear);
            this.tabPageDiagnostics.Controls.Add(this.buttonSend);
            this.tabPageDiagnostics.Controls.Add(this.labelResponse);
            this.tabPageDiagnostics.Controls.Add(this.labelCommand);
            this.tabPageDiagnostics.Location = new System.Drawing.Point(4, 22);
            this.tabPageDiagnostics.Name = "tabPageDiagnostics";
            this.tabPageDiagnostics.Size = new System.Drawing.Size(466, 335);
            this.tabPageDiagnostics.TabIndex = 2;
            this.tabPageDiagnostics.Text = "Diagnostics";
            this.tabPageDiagnostics.UseVisualStyleBackColor = true;
            // 
            // listBoxCommandHistory
            // 
            this.listBoxCommandHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxCommandHistory.FormattingEnabled = true;
            this.listBoxCommandHistory.HorizontalScrollbar = true;
            this.listBoxCommandHistory.Location = new System.Drawing.Point(13, 81);
            this.listBoxCommandHistory.Name = "listBoxCommandHistory";
            this.listBoxCommandHistory.Size = new System.Drawing.Size(419, 56);
            this.listBoxCommandHistory.TabIndex = 16;
            this.listBoxCommandHistory.Click += new System.EventHandler(this.listBoxCommandHistory_Click);
            // 
            // richTextBoxResponse
            // 
            this.richTextBoxResponse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxResponse.BackColor = System.Drawing.Color.White;
            this.richTextBoxResponse.Location = new System.Drawing.Point(13, 172);
            this.richTextBoxResponse.Name = "richTextBoxResponse";
            this.richTextBoxResponse.ReadOnly = true;
            this.richTextBoxResponse.Size = new System.Drawing.Size(419, 157);
            this.richTextBoxResponse.TabIndex = 15;
            this.richTextBoxResponse.Text = "";
            this.richTextBoxResponse.TextChanged += new System.EventHandler(this.richTextBoxResponse_TextChanged);
            // 
            // textBoxCommand
            // 
            this.textBoxCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCommand.Location = new System.Drawing.Point(71, 7);
            this.textBoxCommand.Name = "textBoxCommand";
            this.textBoxCommand.Size = new System.Drawing.Size(389, 20);
            this.textBoxCommand.TabIndex = 1;
            this.textBoxCommand.TextChanged += new System.EventHandler(this.textBoxCommand_TextChanged);
            // 
            // labelCmdhistotry
            // 
            this.labelCmdhistotry.Location = new System.Drawing.Point(10, 65);
            this.labelCmdhistotry.Name = "labelCmdhistotry";
            this.labelCmdhistotry.Size = new System.Drawing.Size(106, 13);
            this.labelCmdhistotry.TabIndex = 14;
            this.labelCmdhistotry.Text = "Command History :";
            // 
            // buttonSendFileCmdsX
            // 
            this.buttonSendFileCmdsX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSendFileCmdsX.Location = new System.Drawing.Point(339, 32);
            this.buttonSendFileCmdsX.Name = "buttonSendFileCmdsX";
            this.buttonSendFileCmdsX.Size = new System.Drawing.Size(121, 22);
            this.buttonSendFileCmdsX.TabIndex = 8;
            this.buttonSendFileCmdsX.Text = "Send Command file";
            this.buttonSendFileCmdsX.UseVisualStyleBackColor = true;
            this.buttonSendFileCmdsX.Click += new System.EventHandler(this.buttonSendFileCmdsX_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClear.Location = new System.Drawing.Point(438, 81);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(22, 248);
            this.buttonClear.TabIndex = 6;
            this.buttonClear.Text = "C\r\nL\r\nE\r\nA\r\nR";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.Enabled = false;
            this.buttonSend.Location = new System.Drawing.Point(71, 32);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(54, 22);
            this.buttonSend.TabIndex = 5;
            this.buttonSend.Text = "Send";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // labelResponse
            // 
            this.labelResponse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelResponse.Location = new System.Drawing.Point(10, 156);
            this.labelResponse.Name = "labelResponse";
            this.labelResponse.Size = new System.Drawing.Size(108, 13);
            this.labelResponse.TabIndex = 1;
            this.labelResponse.Text = "Response History : ";
            // 
            // labelCommand
            // 
            this.labelCommand.AutoSize = true;
            this.labelCommand.Location = new System.Drawing.Point(10, 10);
            this.labelCommand.Name = "labelCommand";
            this.labelCommand.Size = new System.Drawing.Size(63, 13);
            this.labelCommand.TabIndex = 0;
            this.labelCommand.Text = "Command : ";
            // 
            // tabPageTracking
            // 
            this.tabPageTracking.Controls.Add(this.label2);
            this.tabPageTracking.Controls.Add(this.label1);
            this.tabPageTracking.Controls.Add(this.memorizePositionListBox1);
            this.tabPageTracking.Controls.Add(this.ledAppletStatusTrackingX);
            this.tabPageTracking.Controls.Add(this.textBoxPositionY);
            this.tabPageTracking.Controls.Add(this.textBoxPositionX);
            this.tabPageTracking.Controls.Add(this.buttonActionX_Tracking);
            this.tabPageTracking.Controls.Add(this.m_trackingControl);
            this.tabPageTracking.Location = new System.Drawing.Point(4, 22);
            this.tabPageTracking.Name = "tabPageTracking";
            this.tabPageTracking.Size = new System.Drawing.Size(466, 335);
            this.tabPageTracking.TabIndex = 7;
            this.tabPageTracking.Text = "Tracking";
            this.tabPageTracking.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 99);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 29;
            this.label2.Text = "Theta Y";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Theta X";
            // 
            // memorizePositionListBox1
            // 
            this.memorizePositionListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memorizePositionListBox1.Location = new System.Drawing.Point(3, 311);
            this.memorizePositionListBox1.Margin = new System.Windows.Forms.Padding(4);
            this.memorizePositionListBox1.Name = "memorizePositionListBox1";
            this.memorizePositionListBox1.SelectedIndex = -1;
            this.memorizePositionListBox1.Size = new System.Drawing.Size(455, 24);
            this.memorizePositionListBox1.TabIndex = 28;
            // 
            // ledAppletStatusTrackingX
            // 
            this.ledAppletStatusTrackingX.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatusTrackingX.Location = new System.Drawing.Point(92, 22);
            this.ledAppletStatusTrackingX.Margin = new System.Windows.Forms.Padding(4);
            this.ledAppletStatusTrackingX.Name = "ledAppletStatusTrackingX";
            this.ledAppletStatusTrackingX.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingX.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatusTrackingX.Size = new System.Drawing.Size(28, 28);
            this.ledAppletStatusTrackingX.TabIndex = 27;
            // 
            // textBoxPositionY
            // 
            this.textBoxPositionY.Location = new System.Drawing.Point(6, 115);
            this.textBoxPositionY.Name = "textBoxPositionY";
            this.textBoxPositionY.ReadOnly = true;
            this.textBoxPositionY.Size = new System.Drawing.Size(80, 20);
            this.textBoxPositionY.TabIndex = 23;
            // 
            // textBoxPositionX
            // 
            this.textBoxPositionX.Location = new System.Drawing.Point(6, 74);
            this.textBoxPositionX.Name = "textBoxPositionX";
            this.textBoxPositionX.ReadOnly = true;
            this.textBoxPositionX.Size = new System.Drawing.Size(80, 20);
            this.textBoxPositionX.TabIndex = 23;
            // 
            // buttonActionX_Tracking
            // 
            this.buttonActionX_Tracking.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonActionX_Tracking.Enabled = false;
            this.buttonActionX_Tracking.Location = new System.Drawing.Point(6, 26);
            this.buttonActionX_Tracking.Name = "buttonActionX_Tracking";
            this.buttonActionX_Tracking.Size = new System.Drawing.Size(80, 22);
            this.buttonActionX_Tracking.TabIndex = 20;
            this.buttonActionX_Tracking.Text = "Init X";
            this.buttonActionX_Tracking.UseVisualStyleBackColor = true;
            // 
            // m_trackingControl
            // 
            this.m_trackingControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_trackingControl.Location = new System.Drawing.Point(97, 4);
            this.m_trackingControl.Margin = new System.Windows.Forms.Padding(4);
            this.m_trackingControl.Name = "m_trackingControl";
            this.m_trackingControl.Size = new System.Drawing.Size(365, 311);
            this.m_trackingControl.TabIndex = 22;
            this.m_trackingControl.MemorizeCurrentPosition += new Pelrevan.CONEXAGAP.AppletFormHandler.VoidHandler(this.OnMemorizeCurrentPosition);
            // 
            // tabPageMainY
            // 
            this.tabPageMainY.Controls.Add(this.memorizePositionListBox2);
            this.tabPageMainY.Controls.Add(this.m_mainV);
            this.tabPageMainY.Location = new System.Drawing.Point(4, 22);
            this.tabPageMainY.Name = "tabPageMainY";
            this.tabPageMainY.Size = new System.Drawing.Size(466, 335);
            this.tabPageMainY.TabIndex = 6;
            this.tabPageMainY.Text = "Main Theta Y";
            this.tabPageMainY.UseVisualStyleBackColor = true;
            // 
            // memorizePositionListBox2
            // 
            this.memorizePositionListBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memorizePositionListBox2.Location = new System.Drawing.Point(3, 311);
            this.memorizePositionListBox2.Margin = new System.Windows.Forms.Padding(4);
            this.memorizePositionListBox2.Name = "memorizePositionListBox2";
            this.memorizePositionListBox2.SelectedIndex = -1;
            this.memorizePositionListBox2.Size = new System.Drawing.Size(459, 24);
            this.memorizePositionListBox2.TabIndex = 2;
            // 
            // m_mainV
            // 
            this.m_mainV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_mainV.Location = new System.Drawing.Point(2, -1);
            this.m_mainV.Margin = new System.Windows.Forms.Padding(4);
            this.m_mainV.Name = "m_mainV";
            this.m_mainV.Size = new System.Drawing.Size(466, 324);
            this.m_mainV.StatusVal = "";
            this.m_mainV.TabIndex = 1;
            this.m_mainV.MemorizeCurrentPosition += new Pelrevan.CONEXAGAP.AppletFormHandler.VoidHandler(this.OnMemorizeCurrentPosition);
            // 
            // tabPageMainX
            // 
            this.tabPageMainX.Controls.Add(this.memorizePositionListBox3);
            this.tabPageMainX.Controls.Add(this.m_mainU);
            this.tabPageMainX.Location = new System.Drawing.Point(4, 22);
            this.tabPageMainX.Name = "tabPageMainX";
            this.tabPageMainX.Size = new System.Drawing.Size(466, 335);
            this.tabPageMainX.TabIndex = 5;
            this.tabPageMainX.Text = "Main Theta X";
            this.tabPageMainX.UseVisualStyleBackColor = true;
            // 
            // memorizePositionListBox3
            // 
            this.memorizePositionListBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memorizePositionListBox3.Location = new System.Drawing.Point(3, 311);
            this.memorizePositionListBox3.Margin = new System.Windows.Forms.Padding(4);
            this.memorizePositionListBox3.Name = "memorizePositionListBox3";
            this.memorizePositionListBox3.SelectedIndex = -1;
            this.memorizePositionListBox3.Size = new System.Drawing.Size(459, 24);
            this.memorizePositionListBox3.TabIndex = 3;
            // 
            // m_mainU
            // 
            this.m_mainU.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_mainU.Location = new System.Drawing.Point(2, -1);
            this.m_mainU.Margin = new System.Windows.Forms.Padding(4);
            this.m_mainU.Name = "m_mainU";
            this.m_mainU.Size = new System.Drawing.Size(468, 316);
            this.m_mainU.StatusVal = "";
            this.m_mainU.TabIndex = 0;
            this.m_mainU.MemorizeCurrentPosition += new Pelrevan.CONEXAGAP.AppletFormHandler.VoidHandler(this.OnMemorizeCurrentPosition);
            // 
            // tabPageJoystick
            // 
            this.tabPageJoystick.Controls.Add(this.label3);
            this.tabPageJoystick.Controls.Add(this.label4);
            this.tabPageJoystick.Controls.Add(this.ledAppletStatus1_Joystick);
            this.tabPageJoystick.Controls.Add(this.buttonActionX_Joystick);
            this.tabPageJoystick.Controls.Add(this.textBoxPositionY_Joystick);
            this.tabPageJoystick.Controls.Add(this.textBoxPositionX_Joystick);
            this.tabPageJoystick.Controls.Add(this.memorizePositionListBox4);
            this.tabPageJoystick.Controls.Add(this.m_joystickControl);
            this.tabPageJoystick.Location = new System.Drawing.Point(4, 22);
            this.tabPageJoystick.Name = "tabPageJoystick";
            this.tabPageJoystick.Size = new System.Drawing.Size(466, 335);
            this.tabPageJoystick.TabIndex = 8;
            this.tabPageJoystick.Text = "Joystick";
            this.tabPageJoystick.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 31;
            this.label3.Text = "Theta Y";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 30;
            this.label4.Text = "Theta X";
            // 
            // ledAppletStatus1_Joystick
            // 
            this.ledAppletStatus1_Joystick.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatus1_Joystick.Location = new System.Drawing.Point(92, 22);
            this.ledAppletStatus1_Joystick.Margin = new System.Windows.Forms.Padding(4);
            this.ledAppletStatus1_Joystick.Name = "ledAppletStatus1_Joystick";
            this.ledAppletStatus1_Joystick.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatus1_Joystick.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatus1_Joystick.Size = new System.Drawing.Size(28, 28);
            this.ledAppletStatus1_Joystick.TabIndex = 28;
            // 
            // buttonActionX_Joystick
            // 
            this.buttonActionX_Joystick.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonActionX_Joystick.Enabled = false;
            this.buttonActionX_Joystick.Location = new System.Drawing.Point(6, 26);
            this.buttonActionX_Joystick.Name = "buttonActionX_Joystick";
            this.buttonActionX_Joystick.Size = new System.Drawing.Size(80, 22);
            this.buttonActionX_Joystick.TabIndex = 25;
            this.buttonActionX_Joystick.Text = "Init X";
            this.buttonActionX_Joystick.UseVisualStyleBackColor = true;
            // 
            // textBoxPositionY_Joystick
            // 
            this.textBoxPositionY_Joystick.Location = new System.Drawing.Point(6, 115);
            this.textBoxPositionY_Joystick.Name = "textBoxPositionY_Joystick";
            this.textBoxPositionY_Joystick.ReadOnly = true;
            this.textBoxPositionY_Joystick.Size = new System.Drawing.Size(80, 20);
            this.textBoxPositionY_Joystick.TabIndex = 24;
            // 
            // textBoxPositionX_Joystick
            // 
            this.textBoxPositionX_Joystick.Location = new System.Drawing.Point(6, 74);
            this.textBoxPositionX_Joystick.Name = "textBoxPositionX_Joystick";
            this.textBoxPositionX_Joystick.ReadOnly = true;
            this.textBoxPositionX_Joystick.Size = new System.Drawing.Size(80, 20);
            this.textBoxPositionX_Joystick.TabIndex = 24;
            // 
            // memorizePositionListBox4
            // 
            this.memorizePositionListBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memorizePositionListBox4.Location = new System.Drawing.Point(3, 311);
            this.memorizePositionListBox4.Margin = new System.Windows.Forms.Padding(4);
            this.memorizePositionListBox4.Name = "memorizePositionListBox4";
            this.memorizePositionListBox4.SelectedIndex = -1;
            this.memorizePositionListBox4.Size = new System.Drawing.Size(455, 24);
            this.memorizePositionListBox4.TabIndex = 0;
            // 
            // m_joystickControl
            // 
            this.m_joystickControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_joystickControl.currentJogValueX = 0D;
            this.m_joystickControl.currentJogValueY = 0D;
            this.m_joystickControl.Location = new System.Drawing.Point(92, 3);
            this.m_joystickControl.Margin = new System.Windows.Forms.Padding(4);
            this.m_joystickControl.Name = "m_joystickControl";
            this.m_joystickControl.Size = new System.Drawing.Size(373, 315);
            this.m_joystickControl.TabIndex = 27;
            this.m_joystickControl.MemorizeCurrentPosition += new Pelrevan.CONEXAGAP.AppletFormHandler.VoidHandler(this.OnMemorizeCurrentPosition);
            // 
            // tabPageJog
            // 
            this.tabPageJog.Controls.Add(this.comboBoxGamepad);
            this.tabPageJog.Controls.Add(this.label5);
            this.tabPageJog.Controls.Add(this.label6);
            this.tabPageJog.Controls.Add(this.ledAppletStatus1_Jogging);
            this.tabPageJog.Controls.Add(this.textBoxPositionY_Jogging);
            this.tabPageJog.Controls.Add(this.textBoxPositionX_Jogging);
            this.tabPageJog.Controls.Add(this.buttonActionX_Jogging);
            this.tabPageJog.Controls.Add(this.labelGamepad);
            this.tabPageJog.Controls.Add(this.m_positionView);
            this.tabPageJog.Location = new System.Drawing.Point(4, 22);
            this.tabPageJog.Name = "tabPageJog";
            this.tabPageJog.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageJog.Size = new System.Drawing.Size(466, 335);
            this.tabPageJog.TabIndex = 9;
            this.tabPageJog.Text = "Jog";
            this.tabPageJog.UseVisualStyleBackColor = true;
            // 
            // comboBoxGamepad
            // 
            this.comboBoxGamepad.FormattingEnabled = true;
            this.comboBoxGamepad.Items.AddRange(new object[] {
            "None"});
            this.comboBoxGamepad.Location = new System.Drawing.Point(6, 280);
            this.comboBoxGamepad.Name = "comboBoxGamepad";
            this.comboBoxGamepad.Size = new System.Drawing.Size(436, 21);
            this.comboBoxGamepad.TabIndex = 36;
            this.comboBoxGamepad.SelectedIndexChanged += new System.EventHandler(this.comboBoxGamepad_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 99);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 34;
            this.label5.Text = "Theta Y";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 58);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 13);
            this.label6.TabIndex = 35;
            this.label6.Text = "Theta X";
            // 
            // ledAppletStatus1_Jogging
            // 
            this.ledAppletStatus1_Jogging.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatus1_Jogging.Location = new System.Drawing.Point(92, 22);
            this.ledAppletStatus1_Jogging.Margin = new System.Windows.Forms.Padding(4);
            this.ledAppletStatus1_Jogging.Name = "ledAppletStatus1_Jogging";
            this.ledAppletStatus1_Jogging.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatus1_Jogging.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatus1_Jogging.Size = new System.Drawing.Size(28, 28);
            this.ledAppletStatus1_Jogging.TabIndex = 33;
            // 
            // textBoxPositionY_Jogging
            // 
            this.textBoxPositionY_Jogging.Location = new System.Drawing.Point(6, 115);
            this.textBoxPositionY_Jogging.Name = "textBoxPositionY_Jogging";
            this.textBoxPositionY_Jogging.ReadOnly = true;
            this.textBoxPositionY_Jogging.Size = new System.Drawing.Size(80, 20);
            this.textBoxPositionY_Jogging.TabIndex = 31;
            // 
            // textBoxPositionX_Jogging
            // 
            this.textBoxPositionX_Jogging.Location = new System.Drawing.Point(6, 74);
            this.textBoxPositionX_Jogging.Name = "textBoxPositionX_Jogging";
            this.textBoxPositionX_Jogging.ReadOnly = true;
            this.textBoxPositionX_Jogging.Size = new System.Drawing.Size(80, 20);
            this.textBoxPositionX_Jogging.TabIndex = 32;
            // 
            // buttonActionX_Jogging
            // 
            this.buttonActionX_Jogging.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonActionX_Jogging.Enabled = false;
            this.buttonActionX_Jogging.Location = new System.Drawing.Point(6, 26);
            this.buttonActionX_Jogging.Name = "buttonActionX_Jogging";
            this.buttonActionX_Jogging.Size = new System.Drawing.Size(80, 22);
            this.buttonActionX_Jogging.TabIndex = 30;
            this.buttonActionX_Jogging.Text = "Init X";
            this.buttonActionX_Jogging.UseVisualStyleBackColor = true;
            // 
            // labelGamepad
            // 
            this.labelGamepad.AutoSize = true;
            this.labelGamepad.Location = new System.Drawing.Point(3, 264);
            this.labelGamepad.Name = "labelGamepad";
            this.labelGamepad.Size = new System.Drawing.Size(98, 13);
            this.labelGamepad.TabIndex = 0;
            this.labelGamepad.Text = "Selected Gamepad";
            // 
            // m_positionView
            // 
            this.m_positionView.Location = new System.Drawing.Point(108, 0);
            this.m_positionView.Margin = new System.Windows.Forms.Padding(4);
            this.m_positionView.Name = "m_positionView";
            this.m_positionView.Size = new System.Drawing.Size(334, 276);
            this.m_positionView.TabIndex = 1;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(479, 476);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CONEXAGAPApplet";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConexAGAPApplet_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConexAGAPApplet_FormClosed);
            this.Load += new System.EventHandler(this.ConexAGAPApplet_Load);
            this.Controls.SetChildIndex(this.buttonClearListBox, 0);
            this.Controls.SetChildIndex(this.labelStatusBar, 0);
            this.Controls.SetChildIndex(this.listBoxStatus, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.tabPageSetUp.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageDiagnostics.ResumeLayout(false);
            this.tabPageDiagnostics.PerformLayout();
            this.tabPageTracking.ResumeLayout(false);
            this.tabPageTracking.PerformLayout();
            this.tabPageMainY.ResumeLayout(false);
            this.tabPageMainX.ResumeLayout(false);
            this.tabPageJoystick.ResumeLayout(false);
            this.tabPageJoystick.PerformLayout();
            this.tabPageJog.ResumeLayout(false);
            this.tabPageJog.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tabPageDiagnostics;
        private System.Windows.Forms.ListBox listBoxCommandHistory;
        private System.Windows.Forms.RichTextBox richTextBoxResponse;
        private System.Windows.Forms.TextBox textBoxCommand;
        private System.Windows.Forms.Label labelCmdhistotry;
        private System.Windows.Forms.Button buttonSendFileCmdsX;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Label labelResponse;
        private System.Windows.Forms.Label labelCommand;
        private System.Windows.Forms.TabPage tabPageTracking;
        private Pelrevan.CONEXAGAP.AppletToolBox.StateLed ledAppletStatusTrackingX;
        private Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox textBoxPositionY;
        private Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox textBoxPositionX;
        private Pelrevan.CONEXAGAP.AppletToolBox.StateButton buttonActionX_Tracking;
        private Pelrevan.CONEXAGAP.AppletToolBox.TrackingControl m_trackingControl;
        private System.Windows.Forms.TabPage tabPageMainY;
        private MainControl m_mainV;
        private System.Windows.Forms.TabPage tabPageMainX;
        private MainControl m_mainU;
        private Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox memorizePositionListBox1;
        private Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox memorizePositionListBox2;
        private Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox memorizePositionListBox3;
        private System.Windows.Forms.TabPage tabPageJoystick;
        private Pelrevan.CONEXAGAP.AppletToolBox.StateButton buttonActionX_Joystick;
        private Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox textBoxPositionY_Joystick;
        private Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox textBoxPositionX_Joystick;
        private Pelrevan.CONEXAGAP.AppletToolBox.MemorizePositionListBox memorizePositionListBox4;
        private Pelrevan.CONEXAGAP.AppletToolBox.JoystickControl m_joystickControl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Pelrevan.CONEXAGAP.AppletToolBox.StateLed ledAppletStatus1_Joystick;
        private System.Windows.Forms.TabPage tabPageJog;
        private Pelrevan.CONEXAGAP.AppletToolBox.PositionViewControl m_positionView;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Pelrevan.CONEXAGAP.AppletToolBox.StateLed ledAppletStatus1_Jogging;
        private Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox textBoxPositionY_Jogging;
        private Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox textBoxPositionX_Jogging;
        private Pelrevan.CONEXAGAP.AppletToolBox.StateButton buttonActionX_Jogging;
        private System.Windows.Forms.ComboBox comboBoxGamepad;
        private System.Windows.Forms.Label labelGamepad;
    }
}
