namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    partial class MemorizePositionListBox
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
            this.labelPositions = new System.Windows.Forms.Label();
            this.comboBoxPositions = new System.Windows.Forms.ComboBox();
            this.buttonGoTo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPositions
            // 
            this.labelPositions.AutoSize = true;
            this.labelPositions.Location = new System.Drawing.Point(3, 5);
            this.labelPositions.Name = "labelPositions";
            this.labelPositions.Size = new System.Drawing.Size(56, 13);
            this.labelPositions.TabIndex = 0;
            this.labelPositions.Text = "Positions :";
            // 
            // comboBoxPositions
            // 
            this.comboBoxPositions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPositions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPositions.FormattingEnabled = true;
            this.comboBoxPositions.Location = new System.Drawing.Point(72, 1);
            this.comboBoxPositions.Name = "comboBoxPositions";
            this.comboBoxPositions.Size = new System.Drawing.Size(300, 21);
            this.comboBoxPositions.TabIndex = 1;
            // 
            // buttonGoTo
            // 
            this.buttonGoTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGoTo.Enabled = false;
            this.buttonGoTo.Location = new System.Drawing.Point(375, 0);
            this.buttonGoTo.Name = "buttonGoTo";
            this.buttonGoTo.Size = new System.Drawing.Size(80, 23);
            this.buttonGoTo.TabIndex = 2;
            this.buttonGoTo.Text = "Go To";
            this.buttonGoTo.UseVisualStyleBackColor = true;
            this.buttonGoTo.Click += new System.EventHandler(this.buttonGoTo_Click);
            // 
            // MemorizePositionListBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.buttonGoTo);
            this.Controls.Add(this.comboBoxPositions);
            this.Controls.Add(this.labelPositions);
            this.Name = "MemorizePositionListBox";
            this.Size = new System.Drawing.Size(455, 24);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelPositions;
        private System.Windows.Forms.ComboBox comboBoxPositions;
        private System.Windows.Forms.Button buttonGoTo;
    }
}
