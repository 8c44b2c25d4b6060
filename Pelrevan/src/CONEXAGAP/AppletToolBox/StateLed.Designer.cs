namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    partial class StateLed
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTipControllerStatus;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try 
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }

                if (disposing && (toolTipControllerStatus != null))
                {
                    toolTipControllerStatus.Dispose();
                }

                base.Dispose(disposing);
            }
            catch
            {

            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipControllerStatus = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // StateLed
            // 
            SetAutoScaleMode(System.Windows.Forms.AutoScaleMode.Inherit);
            SetLedStateMargin(new System.Windows.Forms.Padding(4, 4, 4, 4));
            SetLedStateName("StateLed");
            this.ResumeLayout(false);

        }

        #endregion
    }
}
