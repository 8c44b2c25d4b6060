namespace Pelrevan.CONEXAGAP
{
    partial class MainControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxCurrentValues = new System.Windows.Forms.GroupBox();
            this.buttonSetValues = new System.Windows.Forms.Button();
            this.textBoxMaxRun = new System.Windows.Forms.TextBox();
            this.textBoxCurrMaxLimit = new System.Windows.Forms.TextBox();
            this.textBoxMinRun = new System.Windows.Forms.TextBox();
            this.textBoxCurrMinLimit = new System.Windows.Forms.TextBox();
            this.labelCurrMaxLimit = new System.Windows.Forms.Label();
            this.labelCurrMinlimit = new System.Windows.Forms.Label();
            this.groupBoxInit = new System.Windows.Forms.GroupBox();
            this.buttonMemorizeCurrentPosition = new System.Windows.Forms.Button();
            this.buttonInitialize = new System.Windows.Forms.Button();
            this.groupBoxCPosition = new System.Windows.Forms.GroupBox();
            this.slideCurrentPosition = new Pelrevan.CONEXAGAP.AppletToolBox.Slide();
            this.ledAppletStatus = new Pelrevan.CONEXAGAP.AppletToolBox.StateLed();
            this.textBoxPosition = new Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox();
            this.groupBoxCMotion = new Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Controls.CyclicMotionGroupControl();
            this.groupBoxIMotion = new Pelrevan.CONEXAGAP.AppletToolBox.IncrementalMotionGroupControl();
            this.groupBoxCurrentValues.SuspendLayout();
            this.groupBoxInit.SuspendLayout();
            this.groupBoxCPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCurrentValues
            // 
            this.groupBoxCurrentValues.Controls.Add(this.buttonSetValues);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxMaxRun);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxCurrMaxLimit);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxMinRun);
            this.groupBoxCurrentValues.Controls.Add(this.textBoxCurrMinLimit);
            this.groupBoxCurrentValues.Controls.Add(this.labelCurrMaxLimit);
            this.groupBoxCurrentValues.Controls.Add(this.labelCurrMinlimit);
            this.groupBoxCurrentValues.Location = new System.Drawing.Point(4, 243);
            this.groupBoxCurrentValues.Name = "groupBoxCurrentValues";
            this.groupBoxCurrentValues.Size = new System.Drawing.Size(459, 66);
            this.groupBoxCurrentValues.TabIndex = 12;
            this.groupBoxCurrentValues.TabStop = false;
            this.groupBoxCurrentValues.Text = "Motion Configuration Values";
            // 
            // buttonSetValues
            // 
            this.buttonSetValues.Enabled = false;
            this.buttonSetValues.Location = new System.Drawing.Point(374, 34);
            this.buttonSetValues.Name = "buttonSetValues";
            this.buttonSetValues.Size = new System.Drawing.Size(65, 22);
            this.buttonSetValues.TabIndex = 19;
            this.buttonSetValues.Text = "Set";
            this.buttonSetValues.UseVisualStyleBackColor = true;
            this.buttonSetValues.Click += new System.EventHandler(this.buttonSetValues_Click);
            // 
            // textBoxMaxRun
            // 
            this.textBoxMaxRun.Location = new System.Drawing.Point(284, 36);
            this.textBoxMaxRun.Name = "textBoxMaxRun";
            this.textBoxMaxRun.Size = new System.Drawing.Size(68, 20);
            this.textBoxMaxRun.TabIndex = 6;
            this.textBoxMaxRun.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxMaxRun.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMaxRun_KeyPress);
            // 
            // textBoxCurrMaxLimit
            // 
            this.textBoxCurrMaxLimit.Location = new System.Drawing.Point(210, 36);
            this.textBoxCurrMaxLimit.Name = "textBoxCurrMaxLimit";
            this.textBoxCurrMaxLimit.ReadOnly = true;
            this.textBoxCurrMaxLimit.Size = new System.Drawing.Size(68, 20);
            this.textBoxCurrMaxLimit.TabIndex = 18;
            this.textBoxCurrMaxLimit.Text = "0";
            // 
            // textBoxMinRun
            // 
            this.textBoxMinRun.Location = new System.Drawing.Point(102, 36);
            this.textBoxMinRun.Name = "textBoxMinRun";
            this.textBoxMinRun.Size = new System.Drawing.Size(69, 20);
            this.textBoxMinRun.TabIndex = 4;
            this.textBoxMinRun.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxMinRun.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMinRun_KeyPress);
            // 
            // textBoxCurrMinLimit
            // 
            this.textBoxCurrMinLimit.Location = new System.Drawing.Point(28, 36);
            this.textBoxCurrMinLimit.Name = "textBoxCurrMinLimit";
            this.textBoxCurrMinLimit.ReadOnly = true;
            this.textBoxCurrMinLimit.Size = new System.Drawing.Size(68, 20);
            this.textBoxCurrMinLimit.TabIndex = 14;
            this.textBoxCurrMinLimit.Text = "0";
            // 
            // labelCurrMaxLimit
            // 
            this.labelCurrMaxLimit.AutoSize = true;
            this.labelCurrMaxLimit.Location = new System.Drawing.Point(222, 19);
            this.labelCurrMaxLimit.Name = "labelCurrMaxLimit";
            this.labelCurrMaxLimit.Size = new System.Drawing.Size(111, 13);
            this.labelCurrMaxLimit.TabIndex = 17;
            this.labelCurrMaxLimit.Text = "Maximum end of run : ";
            // 
            // labelCurrMinlimit
            // 
            this.labelCurrMinlimit.AutoSize = true;
            this.labelCurrMinlimit.Location = new System.Drawing.Point(48, 19);
            this.labelCurrMinlimit.Name = "labelCurrMinlimit";
            this.labelCurrMinlimit.Size = new System.Drawing.Size(108, 13);
            this.labelCurrMinlimit.TabIndex = 16;
            this.labelCurrMinlimit.Text = "Minimum end of run : ";
            // 
            // groupBoxInit
            // 
            this.groupBoxInit.Controls.Add(this.buttonMemorizeCurrentPosition);
            this.groupBoxInit.Controls.Add(this.buttonInitialize);
            this.groupBoxInit.Location = new System.Drawing.Point(3, 2);
            this.groupBoxInit.Name = "groupBoxInit";
            this.groupBoxInit.Size = new System.Drawing.Size(460, 44);
            this.groupBoxInit.TabIndex = 9;
            this.groupBoxInit.TabStop = false;
            this.groupBoxInit.Text = "Initialization and Configuration";
            // 
            // buttonMemorizeCurrentPosition
            // 
            this.buttonMemorizeCurrentPosition.Location = new System.Drawing.Point(323, 16);
            this.buttonMemorizeCurrentPosition.Name = "buttonMemorizeCurrentPosition";
            this.buttonMemorizeCurrentPosition.Size = new System.Drawing.Size(80, 22);
            this.buttonMemorizeCurrentPosition.TabIndex = 4;
            this.buttonMemorizeCurrentPosition.Text = "Save Pos.";
            this.buttonMemorizeCurrentPosition.UseVisualStyleBackColor = true;
            this.buttonMemorizeCurrentPosition.Click += new System.EventHandler(this.buttonMemorizeCurrentPosition_Click);
            // 
            // buttonInitialize
            // 
            this.buttonInitialize.Location = new System.Drawing.Point(58, 16);
            this.buttonInitialize.Name = "buttonInitialize";
            this.buttonInitialize.Size = new System.Drawing.Size(80, 22);
            this.buttonInitialize.TabIndex = 0;
            this.buttonInitialize.Text = "Initialize";
            this.buttonInitialize.UseVisualStyleBackColor = true;
            this.buttonInitialize.Click += new System.EventHandler(this.buttonInitialize_Click);
            // 
            // groupBoxCPosition
            // 
            this.groupBoxCPosition.Controls.Add(this.slideCurrentPosition);
            this.groupBoxCPosition.Controls.Add(this.ledAppletStatus);
            this.groupBoxCPosition.Controls.Add(this.textBoxPosition);
            this.groupBoxCPosition.Location = new System.Drawing.Point(3, 47);
            this.groupBoxCPosition.Name = "groupBoxCPosition";
            this.groupBoxCPosition.Size = new System.Drawing.Size(460, 62);
            this.groupBoxCPosition.TabIndex = 11;
            this.groupBoxCPosition.TabStop = false;
            this.groupBoxCPosition.Text = "Current Position";
            // 
            // slideCurrentPosition
            // 
            this.slideCurrentPosition.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.slideCurrentPosition.CaptionBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.slideCurrentPosition.Enabled = false;
            this.slideCurrentPosition.FillBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.slideCurrentPosition.FillColor = System.Drawing.SystemColors.AppWorkspace;
            this.slideCurrentPosition.Location = new System.Drawing.Point(4, 13);
            this.slideCurrentPosition.Margin = new System.Windows.Forms.Padding(2);
            this.slideCurrentPosition.Name = "slideCurrentPosition";
            this.slideCurrentPosition.PointerColor = System.Drawing.SystemColors.ControlText;
            this.slideCurrentPosition.Size = new System.Drawing.Size(321, 43);
            this.slideCurrentPosition.TabIndex = 29;
            this.slideCurrentPosition.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
            this.slideCurrentPosition.Value = 0D;
            // 
            // ledAppletStatus
            // 
            this.ledAppletStatus.BlinkInterval = System.TimeSpan.Parse("00:00:00.5000000");
            this.ledAppletStatus.Location = new System.Drawing.Point(420, 16);
            this.ledAppletStatus.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.ledAppletStatus.Name = "ledAppletStatus";
            this.ledAppletStatus.OffColor = System.Drawing.Color.Empty;
            this.ledAppletStatus.OnColor = System.Drawing.Color.Empty;
            this.ledAppletStatus.Size = new System.Drawing.Size(28, 28);
            this.ledAppletStatus.TabIndex = 28;
            // 
            // textBoxPosition
            // 
            this.textBoxPosition.Location = new System.Drawing.Point(328, 22);
            this.textBoxPosition.Name = "textBoxPosition";
            this.textBoxPosition.ReadOnly = true;
            this.textBoxPosition.Size = new System.Drawing.Size(83, 20);
            this.textBoxPosition.TabIndex = 13;
            this.textBoxPosition.Text = "0";
            // 
            // groupBoxCMotion
            // 
            this.groupBoxCMotion.Device = null;
            this.groupBoxCMotion.Location = new System.Drawing.Point(3, 160);
            this.groupBoxCMotion.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxCMotion.Name = "groupBoxCMotion";
            this.groupBoxCMotion.Size = new System.Drawing.Size(460, 81);
            this.groupBoxCMotion.TabIndex = 15;
            // 
            // groupBoxIMotion
            // 
            this.groupBoxIMotion.Device = null;
            this.groupBoxIMotion.Location = new System.Drawing.Point(3, 111);
            this.groupBoxIMotion.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxIMotion.Name = "groupBoxIMotion";
            this.groupBoxIMotion.Size = new System.Drawing.Size(460, 48);
            this.groupBoxIMotion.TabIndex = 14;
            // 
            // MainControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxCMotion);
            this.Controls.Add(this.groupBoxIMotion);
            this.Controls.Add(this.groupBoxCurrentValues);
            this.Controls.Add(this.groupBoxCPosition);
            this.Controls.Add(this.groupBoxInit);
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(465, 313);
            this.groupBoxCurrentValues.ResumeLayout(false);
            this.groupBoxCurrentValues.PerformLayout();
            this.groupBoxInit.ResumeLayout(false);
            this.groupBoxCPosition.ResumeLayout(false);
            this.groupBoxCPosition.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxCurrentValues;
        private System.Windows.Forms.TextBox textBoxMaxRun;
        private System.Windows.Forms.TextBox textBoxCurrMaxLimit;
        private System.Windows.Forms.TextBox textBoxMinRun;
        private System.Windows.Forms.TextBox textBoxCurrMinLimit;
        private System.Windows.Forms.Label labelCurrMaxLimit;
        private System.Windows.Forms.Label labelCurrMinlimit;
        private System.Windows.Forms.GroupBox groupBoxInit;
        private System.Windows.Forms.Button buttonInitialize;
        private System.Windows.Forms.Button buttonSetValues;
        private System.Windows.Forms.Button buttonMemorizeCurrentPosition;
        private Pelrevan.CONEXAGAP.AppletToolBox.IncrementalMotionGroupControl groupBoxIMotion;
        private Pelrevan.CONEXAGAP.AppletToolBox.StateLed ledAppletStatus;
        private System.Windows.Forms.GroupBox groupBoxCPosition;
        private Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Controls.CyclicMotionGroupControl groupBoxCMotion;
        private Pelrevan.CONEXAGAP.AppletToolBox.Slide slideCurrentPosition;
        private Pelrevan.CONEXAGAP.AppletToolBox.PositionTextBox textBoxPosition;
    }
}
