namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    partial class IncrementalMotionGroupControl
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
            this.groupBoxIncrementalMotion = new System.Windows.Forms.GroupBox();
            this.buttonPositiveStep = new System.Windows.Forms.Button();
            this.buttonNegativeStep = new System.Windows.Forms.Button();
            this.textBoxStep = new System.Windows.Forms.TextBox();
            this.labelStep = new System.Windows.Forms.Label();
            this.groupBoxIncrementalMotion.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxIncrementalMotion
            // 
            this.groupBoxIncrementalMotion.Controls.Add(this.buttonPositiveStep);
            this.groupBoxIncrementalMotion.Controls.Add(this.buttonNegativeStep);
            this.groupBoxIncrementalMotion.Controls.Add(this.textBoxStep);
            this.groupBoxIncrementalMotion.Controls.Add(this.labelStep);
            this.groupBoxIncrementalMotion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxIncrementalMotion.Location = new System.Drawing.Point(0, 0);
            this.groupBoxIncrementalMotion.Name = "groupBoxIncrementalMotion";
            this.groupBoxIncrementalMotion.Size = new System.Drawing.Size(460, 48);
            this.groupBoxIncrementalMotion.TabIndex = 0;
            this.groupBoxIncrementalMotion.TabStop = false;
            this.groupBoxIncrementalMotion.Text = "Incremental Motion";
            // 
            // buttonPositiveStep
            // 
            this.buttonPositiveStep.Location = new System.Drawing.Point(284, 16);
            this.buttonPositiveStep.Name = "buttonPositiveStep";
            this.buttonPositiveStep.Size = new System.Drawing.Size(65, 22);
            this.buttonPositiveStep.TabIndex = 3;
            this.buttonPositiveStep.Text = "+";
            this.buttonPositiveStep.UseVisualStyleBackColor = true;
            this.buttonPositiveStep.Click += new System.EventHandler(this.buttonPositiveStep_Click);
            // 
            // buttonNegativeStep
            // 
            this.buttonNegativeStep.Location = new System.Drawing.Point(213, 16);
            this.buttonNegativeStep.Name = "buttonNegativeStep";
            this.buttonNegativeStep.Size = new System.Drawing.Size(65, 22);
            this.buttonNegativeStep.TabIndex = 2;
            this.buttonNegativeStep.Text = "-";
            this.buttonNegativeStep.UseVisualStyleBackColor = true;
            this.buttonNegativeStep.Click += new System.EventHandler(this.buttonNegativeStep_Click);
            // 
            // textBoxStep
            // 
            this.textBoxStep.Location = new System.Drawing.Point(102, 17);
            this.textBoxStep.Name = "textBoxStep";
            this.textBoxStep.Size = new System.Drawing.Size(83, 20);
            this.textBoxStep.TabIndex = 1;
            this.textBoxStep.Text = "0.01";
            // 
            // labelStep
            // 
            this.labelStep.AutoSize = true;
            this.labelStep.Location = new System.Drawing.Point(58, 20);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new System.Drawing.Size(38, 13);
            this.labelStep.TabIndex = 0;
            this.labelStep.Text = "Step : ";
            // 
            // IncrementalMotionGroupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxIncrementalMotion);
            this.Name = "IncrementalMotionGroupControl";
            this.Size = new System.Drawing.Size(460, 48);
            this.groupBoxIncrementalMotion.ResumeLayout(false);
            this.groupBoxIncrementalMotion.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxIncrementalMotion;
        private System.Windows.Forms.Button buttonPositiveStep;
        private System.Windows.Forms.Button buttonNegativeStep;
        private System.Windows.Forms.TextBox textBoxStep;
        private System.Windows.Forms.Label labelStep;
    }
}
