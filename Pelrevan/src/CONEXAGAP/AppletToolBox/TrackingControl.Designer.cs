namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    partial class TrackingControl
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
            this.labelTrackingState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTrackingState
            // 
            this.labelTrackingState.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelTrackingState.Location = new System.Drawing.Point(0, 287);
            this.labelTrackingState.Name = "labelTrackingState";
            this.labelTrackingState.Size = new System.Drawing.Size(363, 22);
            this.labelTrackingState.TabIndex = 0;
            this.labelTrackingState.Text = "Tracking off";
            this.labelTrackingState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TrackingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.labelTrackingState);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Name = "TrackingControl";
            this.Size = new System.Drawing.Size(365, 311);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelTrackingState;
    }
}
