namespace Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Controls
{
    partial class CyclicMotionGroupControl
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
            this.groupBoxCyclicMotion = new System.Windows.Forms.GroupBox();
            this.labelTarget1 = new System.Windows.Forms.Label();
            this.textBoxTarget1 = new System.Windows.Forms.TextBox();
            this.labelTarget2 = new System.Windows.Forms.Label();
            this.textBoxTarget2 = new System.Windows.Forms.TextBox();
            this.labelNbCycles = new System.Windows.Forms.Label();
            this.textBoxNbCycles = new System.Windows.Forms.TextBox();
            this.buttonStartCycle = new System.Windows.Forms.Button();
            this.labelCurrentLoop = new System.Windows.Forms.Label();
            this.textBoxCurrentLoop = new System.Windows.Forms.TextBox();
            this.labelCurrentTarget = new System.Windows.Forms.Label();
            this.textBoxCurrentTarget = new System.Windows.Forms.TextBox();
            this.buttonStopCycle = new System.Windows.Forms.Button();
            this.groupBoxCyclicMotion.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCyclicMotion
            // 
            this.groupBoxCyclicMotion.Controls.Add(this.buttonStopCycle);
            this.groupBoxCyclicMotion.Controls.Add(this.textBoxCurrentTarget);
            this.groupBoxCyclicMotion.Controls.Add(this.labelCurrentTarget);
            this.groupBoxCyclicMotion.Controls.Add(this.textBoxCurrentLoop);
            this.groupBoxCyclicMotion.Controls.Add(this.labelCurrentLoop);
            this.groupBoxCyclicMotion.Controls.Add(this.buttonStartCycle);
            this.groupBoxCyclicMotion.Controls.Add(this.textBoxNbCycles);
            this.groupBoxCyclicMotion.Controls.Add(this.labelNbCycles);
            this.groupBoxCyclicMotion.Controls.Add(this.textBoxTarget2);
            this.groupBoxCyclicMotion.Controls.Add(this.labelTarget2);
            this.groupBoxCyclicMotion.Controls.Add(this.textBoxTarget1);
            this.groupBoxCyclicMotion.Controls.Add(this.labelTarget1);
            this.groupBoxCyclicMotion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxCyclicMotion.Location = new System.Drawing.Point(0, 0);
            this.groupBoxCyclicMotion.Name = "groupBoxCyclicMotion";
            this.groupBoxCyclicMotion.Size = new System.Drawing.Size(460, 81);
            this.groupBoxCyclicMotion.TabIndex = 0;
            this.groupBoxCyclicMotion.TabStop = false;
            this.groupBoxCyclicMotion.Text = "Cyclic Motion";
            // 
            // labelTarget1
            // 
            this.labelTarget1.AutoSize = true;
            this.labelTarget1.Location = new System.Drawing.Point(6, 20);
            this.labelTarget1.Name = "labelTarget1";
            this.labelTarget1.Size = new System.Drawing.Size(51, 13);
            this.labelTarget1.TabIndex = 0;
            this.labelTarget1.Text = "Target 1 :";
            // 
            // textBoxTarget1
            // 
            this.textBoxTarget1.Location = new System.Drawing.Point(63, 17);
            this.textBoxTarget1.Name = "textBoxTarget1";
            this.textBoxTarget1.Size = new System.Drawing.Size(60, 20);
            this.textBoxTarget1.TabIndex = 1;
            this.textBoxTarget1.Text = "0";
            // 
            // labelTarget2
            // 
            this.labelTarget2.AutoSize = true;
            this.labelTarget2.Location = new System.Drawing.Point(129, 20);
            this.labelTarget2.Name = "labelTarget2";
            this.labelTarget2.Size = new System.Drawing.Size(51, 13);
            this.labelTarget2.TabIndex = 2;
            this.labelTarget2.Text = "Target 2 :";
            // 
            // textBoxTarget2
            // 
            this.textBoxTarget2.Location = new System.Drawing.Point(186, 17);
            this.textBoxTarget2.Name = "textBoxTarget2";
            this.textBoxTarget2.Size = new System.Drawing.Size(60, 20);
            this.textBoxTarget2.TabIndex = 3;
            this.textBoxTarget2.Text = "0.1";
            // 
            // labelNbCycles
            // 
            this.labelNbCycles.AutoSize = true;
            this.labelNbCycles.Location = new System.Drawing.Point(252, 20);
            this.labelNbCycles.Name = "labelNbCycles";
            this.labelNbCycles.Size = new System.Drawing.Size(44, 13);
            this.labelNbCycles.TabIndex = 4;
            this.labelNbCycles.Text = "Cycles :";
            // 
            // textBoxNbCycles
            // 
            this.textBoxNbCycles.Location = new System.Drawing.Point(302, 17);
            this.textBoxNbCycles.Name = "textBoxNbCycles";
            this.textBoxNbCycles.Size = new System.Drawing.Size(45, 20);
            this.textBoxNbCycles.TabIndex = 5;
            this.textBoxNbCycles.Text = "1";
            // 
            // buttonStartCycle
            // 
            this.buttonStartCycle.Location = new System.Drawing.Point(374, 16);
            this.buttonStartCycle.Name = "buttonStartCycle";
            this.buttonStartCycle.Size = new System.Drawing.Size(65, 22);
            this.buttonStartCycle.TabIndex = 6;
            this.buttonStartCycle.Text = "Start";
            this.buttonStartCycle.UseVisualStyleBackColor = true;
            this.buttonStartCycle.Click += new System.EventHandler(this.buttonStartCycle_Click);
            // 
            // labelCurrentLoop
            // 
            this.labelCurrentLoop.AutoSize = true;
            this.labelCurrentLoop.Location = new System.Drawing.Point(6, 52);
            this.labelCurrentLoop.Name = "labelCurrentLoop";
            this.labelCurrentLoop.Size = new System.Drawing.Size(75, 13);
            this.labelCurrentLoop.TabIndex = 7;
            this.labelCurrentLoop.Text = "Current loop :";
            // 
            // textBoxCurrentLoop
            // 
            this.textBoxCurrentLoop.Location = new System.Drawing.Point(87, 49);
            this.textBoxCurrentLoop.Name = "textBoxCurrentLoop";
            this.textBoxCurrentLoop.ReadOnly = true;
            this.textBoxCurrentLoop.Size = new System.Drawing.Size(60, 20);
            this.textBoxCurrentLoop.TabIndex = 8;
            // 
            // labelCurrentTarget
            // 
            this.labelCurrentTarget.AutoSize = true;
            this.labelCurrentTarget.Location = new System.Drawing.Point(153, 52);
            this.labelCurrentTarget.Name = "labelCurrentTarget";
            this.labelCurrentTarget.Size = new System.Drawing.Size(80, 13);
            this.labelCurrentTarget.TabIndex = 9;
            this.labelCurrentTarget.Text = "Current target :";
            // 
            // textBoxCurrentTarget
            // 
            this.textBoxCurrentTarget.Location = new System.Drawing.Point(239, 49);
            this.textBoxCurrentTarget.Name = "textBoxCurrentTarget";
            this.textBoxCurrentTarget.ReadOnly = true;
            this.textBoxCurrentTarget.Size = new System.Drawing.Size(108, 20);
            this.textBoxCurrentTarget.TabIndex = 10;
            // 
            // buttonStopCycle
            // 
            this.buttonStopCycle.Enabled = false;
            this.buttonStopCycle.Location = new System.Drawing.Point(374, 48);
            this.buttonStopCycle.Name = "buttonStopCycle";
            this.buttonStopCycle.Size = new System.Drawing.Size(65, 22);
            this.buttonStopCycle.TabIndex = 11;
            this.buttonStopCycle.Text = "Stop";
            this.buttonStopCycle.UseVisualStyleBackColor = true;
            this.buttonStopCycle.Click += new System.EventHandler(this.buttonStopCycle_Click);
            // 
            // CyclicMotionGroupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxCyclicMotion);
            this.Name = "CyclicMotionGroupControl";
            this.Size = new System.Drawing.Size(460, 81);
            this.groupBoxCyclicMotion.ResumeLayout(false);
            this.groupBoxCyclicMotion.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxCyclicMotion;
        private System.Windows.Forms.Label labelTarget1;
        private System.Windows.Forms.TextBox textBoxTarget1;
        private System.Windows.Forms.Label labelTarget2;
        private System.Windows.Forms.TextBox textBoxTarget2;
        private System.Windows.Forms.Label labelNbCycles;
        private System.Windows.Forms.TextBox textBoxNbCycles;
        private System.Windows.Forms.Button buttonStartCycle;
        private System.Windows.Forms.Label labelCurrentLoop;
        private System.Windows.Forms.TextBox textBoxCurrentLoop;
        private System.Windows.Forms.Label labelCurrentTarget;
        private System.Windows.Forms.TextBox textBoxCurrentTarget;
        private System.Windows.Forms.Button buttonStopCycle;
    }
}
