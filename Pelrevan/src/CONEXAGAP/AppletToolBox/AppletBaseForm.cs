/*
 * A base Windows Forms window for applets: a tab control holding a Configuration page and an About
 * page, a timestamped status list box with a vertical Clear button, and a one-line status label,
 * all exposed to derived applets through protected fields. Status text can come from worker
 * threads: the status bar setter marshals with a blocking Invoke, and UpdateStatusListbox queues
 * with BeginInvoke through a delegate stored at construction, while InsertTextInStatusListBox
 * expects the UI thread. The form's context menu hides or shows the list box and the status bar,
 * resizing the form and the tab control by the hidden control's height. InitializeLog copies the
 * runtime assembly's title and file version, plus LogSource, into the shared LogManager base
 * properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.Common.Logging;
using Pelrevan.Common.XmlViewer;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    public class AppletBaseForm : System.Windows.Forms.Form, IAppletBaseForm, IStatusContainer
    {
        #region members

        /// <summary>
        /// Exposed through ConexLog; only that property's protected setter assigns it in this
        /// class.
        /// </summary>
        private Pelrevan.Common.Logging.Log m_conexLog;
        /// <summary>
        /// Starts empty; InitializeLog passes it on as the instanceName log property.
        /// </summary>
        private string m_logSource;
        /// <summary>
        /// The configuration and error strings start empty in the constructor; m_isLoaded stays
        /// false and m_xmlGridsetup null until a derived form sets them.
        /// </summary>
        protected string m_configurationXML;
        protected string m_configurationXMLFileName;
        protected string m_configurationXMLPath;
        protected string m_configurationXMLFullPath;
        protected string m_errorXML;
        protected bool m_isLoaded;
        protected XmlGrid m_xmlGridsetup;
        protected string m_configurationPath;
        /// <summary>
        /// Holds UpdateStatusListbox itself, so the queued BeginInvoke call re-enters that same
        /// method on the UI thread.
        /// </summary>
        protected SetListboxStatusValue m_setListBoxDelegate;
        protected string m_currentControllerError;

        #endregion

        #region controls

        /// <summary>
        /// Created first in InitializeComponent so the context menu strip can be registered with
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The list box, status label and clear button are anchored to the bottom, so they move
        /// when the menu handlers change the form height.
        /// </summary>
        protected System.Windows.Forms.ListBox listBoxStatus;
        protected System.Windows.Forms.Label labelStatusBar;
        protected System.Windows.Forms.OpenFileDialog openFileDialogSendFileCmd;
        protected System.Windows.Forms.ContextMenuStrip contextMenuStripHideCntrls;
        protected System.Windows.Forms.ToolStripMenuItem MenuItemHideStatusBar;
        protected System.Windows.Forms.ToolStripMenuItem MenuItemHideStatusBox;
        protected System.Windows.Forms.Button buttonClearListBox;
        protected System.Windows.Forms.TabPage tabPageAbout;
        protected System.Windows.Forms.ListView listViewAbout;
        protected System.Windows.Forms.ColumnHeader columnHeaderProperty;
        protected System.Windows.Forms.ColumnHeader columnHeaderValue;
        protected System.Windows.Forms.TextBox textBoxAboutHeader;
        protected System.Windows.Forms.TabPage tabPageSetUp;
        protected System.Windows.Forms.Button buttonSetupSave;
        protected System.Windows.Forms.Panel panelSetUp;
        protected System.Windows.Forms.TabControl tabControl;

        #endregion

        #region attributes

        /// <summary>
        /// Publicly readable; only this class or a derived form can replace the log.
        /// </summary>
        public Pelrevan.Common.Logging.Log ConexLog
        {
            get { return m_conexLog; }
            protected set { m_conexLog = value; }
        }

        public string LogSource
        {
            get { return m_logSource; }
            protected set { m_logSource = value; }
        }

        /// <summary>
        /// Write-only; setting it from any thread goes through SetText.
        /// </summary>
        public string StatusBarText
        {
            set { SetText(value); }
        }

        #endregion

        #region Call backs

        // This event set the text in a thread-safe manner
        private void SetText(string text)
        {
            // True only when called from a thread other than the one that created the form's
            // handle.
            if (this.InvokeRequired)
            {
                // Invoke calls SetText again on the UI thread, where InvokeRequired is false and
                // the else branch sets the label.
                SetTextCallback d = SetText;
                // Unlike the status list, this blocks the calling thread until the label has been
                // updated on the UI thread.
                this.Invoke(d, new object[] { text });
            }
            else
                labelStatusBar.Text = text;
        }
        #endregion

        /// <summary>
        /// Can be called from any thread. Off the UI thread the call is queued with BeginInvoke and
        /// returns at once; the queued call re-enters this method on the UI thread, where the else
        /// branch adds the line.
        /// </summary>
        public void UpdateStatusListbox(string status)
        {
            if (listBoxStatus.InvokeRequired)
            {
                listBoxStatus.BeginInvoke(m_setListBoxDelegate, new object[] { status });
            }
            else
            {
                // The 23-character timestamp plus " - " gives each line a 26-character prefix.
                string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " - ";

                // A status of "Ready" becomes the 26-character prefix followed by Ready, 31
                // characters in all.
                listBoxStatus.Items.Add(timestamp + status);
                // Scrolls so the newest line stays visible.
                listBoxStatus.TopIndex = listBoxStatus.Items.Count - 1;
            }
        }

        #region constructors
        /// <summary>
        /// The string fields are set to empty before the designer code runs, so none of them is
        /// null afterwards.
        /// </summary>
        public AppletBaseForm()
        {
            m_logSource = string.Empty;
            m_configurationXML = string.Empty;
            m_configurationXMLFileName = string.Empty;
            m_configurationXMLPath = string.Empty;
            m_configurationXMLFullPath = string.Empty;
            m_errorXML = string.Empty;
            m_configurationPath = string.Empty;
            m_currentControllerError = string.Empty;
            InitializeComponent();
            // Assigned after InitializeComponent, so a call from another thread before this line
            // would pass a null delegate to BeginInvoke.
            m_setListBoxDelegate = UpdateStatusListbox;
        }
        #endregion

        /// <summary>
        /// Only sets LogManager base properties; it neither creates a Log nor assigns ConexLog.
        /// </summary>
        protected void InitializeLog()
        {
            // Get assembly attribute
            Assembly thisAgm = this.GetType().Assembly;
            // Reads the assembly of the runtime type, so the derived applet's assembly must carry
            // AssemblyTitle and AssemblyFileVersion attributes or indexing [0] throws.
            AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)thisAgm.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0];
            string title = titleAttribute.Title;
            AssemblyFileVersionAttribute fileVersionAttribute = (AssemblyFileVersionAttribute)thisAgm.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0];
            string version = fileVersionAttribute.Version;

            // Setup log base properties. Because there is only one LogManager instance, this has to be done only once.
            LogManager.Instance.SetBaseProperty("loggingMechanism", typeof(SingleFileLoggingMethod).FullName);
            LogManager.Instance.SetBaseProperty("applicationName", title);
            LogManager.Instance.SetBaseProperty("applicationVersion", version);
            // LogSource is read when this runs, so a derived form must set it before calling
            // InitializeLog.
            LogManager.Instance.SetBaseProperty("instanceName", LogSource);
            LogManager.Instance.SetBaseProperty("logFileExtension", "log");
        }

        /// <summary>
        /// Base form returns the text unchanged; a derived form can override this to translate it.
        /// </summary>
        public virtual string GetString(string text)
        {
            return text;
        }

        /// <summary>
        /// Clearing the list also blanks the status bar.
        /// </summary>
        private void buttonClearListBox_Click(object sender, EventArgs e)
        {
            listBoxStatus.Items.Clear();
            SetText(string.Empty);
        }

        /// <summary>
        /// No thread marshalling here, so call it only on the UI thread. Only an empty string is
        /// skipped; a null message still adds a line holding just the timestamp.
        /// </summary>
        public void InsertTextInStatusListBox(string msgString)
        {
            if (msgString != string.Empty)
            {
                string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " - ";

                listBoxStatus.Items.Add(timestamp + msgString);
                listBoxStatus.TopIndex = listBoxStatus.Items.Count - 1;
            }
        }

        /// <summary>
        /// Receives parameter names and values as two parallel arrays; the base form does nothing
        /// with them.
        /// </summary>
        public virtual void StartApplet(string[] parameterName, string[] parameterValue)
        {
        }

        /// <summary>
        /// Empty in the base form; the selected tab is left unchanged.
        /// </summary>
        public virtual void SetAppletActiveTab(string appletTab)
        {
        }

        /// <summary>
        /// Returns the selected page's ToString result rather than its Name; SelectedTab is null
        /// when the control has no pages, and the call then throws.
        /// </summary>
        public string AppletActiveTab()
        {
            return tabControl.SelectedTab.ToString();
        }


        /// <summary>
        /// Changes visibility only; the form height and the menu check marks are not updated.
        /// </summary>
        public void SetStatusBoxStatus(bool stateStatusBox)
        {
            listBoxStatus.Visible = stateStatusBox;
            buttonClearListBox.Visible = stateStatusBox;
        }

        /// <summary>
        /// Like SetStatusBoxStatus, this changes visibility only, without resizing the form or
        /// updating the menu item.
        /// </summary>
        public void SetStatusBarStatus(bool bVisible)
        {
            labelStatusBar.Visible = bVisible;
        }

        /// <summary>
        /// Visible reads false while the form itself is not shown, even after the label was made
        /// visible.
        /// </summary>
        public bool StatusBarStatus()
        {
            return labelStatusBar.Visible;
        }
        public bool StatusBoxStatus()
        {
            return listBoxStatus.Visible;
        }

        private void MenuItemHideStatusBox_Click(object sender, EventArgs e)
        {
            // CheckOnClick flips Checked before Click fires, so false means the item was just
            // unchecked. The form shrinks or grows by the box's height; the status bar, anchored to
            // the bottom, follows it and the tab control is sized back so it keeps its height.
            int deltaHeight = listBoxStatus.Height;
            if (MenuItemHideStatusBox.Checked == false)
            {
                listBoxStatus.Visible = false;
                buttonClearListBox.Visible = false;

                // With the designer list box height of 80, hiding shrinks the form by 80 and grows
                // the tab control from 368 to 448.
                this.Height -= deltaHeight;
                tabControl.Height += deltaHeight;
            }
            else
            {
                listBoxStatus.Visible = true;
                buttonClearListBox.Visible = true;

                this.Height += deltaHeight;
                tabControl.Height -= deltaHeight;
            }
        }

        private void MenuItemHideStatusBar_Click(object sender, EventArgs e)
        {
            // Checked has already been flipped, as for the status box item. Once the form has been
            // resized, the tab control, status box and clear button are put back where they were.
            int deltaHeight = labelStatusBar.Height;
            if (MenuItemHideStatusBar.Checked == false)
            {
                labelStatusBar.Visible = false;
                this.Height -= deltaHeight;
            }
            else
            {
                labelStatusBar.Visible = true;
                this.Height += deltaHeight;
                // Negated so that the three shared lines below subtract the height instead of
                // adding it.
                deltaHeight = -deltaHeight;
            }
            // Worked example with the 23-pixel label: hiding lowers the form by 23, anchoring
            // lifts the list box from top 373 to 350 and shrinks the tab control from 368 to 345,
            // and these lines return them to 373 and 368, leaving the freed space at the bottom.
            tabControl.Height += deltaHeight;
            listBoxStatus.Top += deltaHeight;
            buttonClearListBox.Top += deltaHeight;
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; the base form does nothing on load.
        /// </summary>
        private void AppletBaseForm_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the context menu strip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent()
        /// <summary>
        /// This method is used for the InitializeComponent() method, generated by the Windows Form Designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Pelrevan.CONEXAGAP.AppletToolBox.AppletBaseForm));
            this.listBoxStatus = new System.Windows.Forms.ListBox();
            this.labelStatusBar = new System.Windows.Forms.Label();
            this.openFileDialogSendFileCmd = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStripHideCntrls = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemHideStatusBox = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemHideStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonClearListBox = new System.Windows.Forms.Button();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.listViewAbout = new System.Windows.Forms.ListView();
            this.columnHeaderProperty = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.textBoxAboutHeader = new System.Windows.Forms.TextBox();
            this.tabPageSetUp = new System.Windows.Forms.TabPage();
            this.buttonSetupSave = new System.Windows.Forms.Button();
            this.panelSetUp = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.contextMenuStripHideCntrls.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            this.tabPageSetUp.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxStatus
            // 
            this.listBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxStatus.FormattingEnabled = true;
            this.listBoxStatus.HorizontalScrollbar = true;
            this.listBoxStatus.Location = new System.Drawing.Point(4, 373);
            this.listBoxStatus.Name = "listBoxStatus";
            this.listBoxStatus.Size = new System.Drawing.Size(439, 80);
            this.listBoxStatus.TabIndex = 9;
            // 
            // labelStatusBar
            // 
            this.labelStatusBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatusBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelStatusBar.Location = new System.Drawing.Point(4, 457);
            this.labelStatusBar.Name = "labelStatusBar";
            this.labelStatusBar.Size = new System.Drawing.Size(467, 23);
            this.labelStatusBar.TabIndex = 10;
            this.labelStatusBar.Text = "Status";
            // 
            // contextMenuStripHideCntrls
            // 
            this.contextMenuStripHideCntrls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemHideStatusBox,
            this.MenuItemHideStatusBar});
            this.contextMenuStripHideCntrls.Name = "contextMenuStripHideCntrls";
            this.contextMenuStripHideCntrls.Size = new System.Drawing.Size(161, 48);
            // 
            // MenuItemHideStatusBox
            // 
            this.MenuItemHideStatusBox.Checked = true;
            this.MenuItemHideStatusBox.CheckOnClick = true;
            this.MenuItemHideStatusBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemHideStatusBox.Name = "MenuItemHideStatusBox";
            this.MenuItemHideStatusBox.Size = new System.Drawing.Size(160, 22);
            this.MenuItemHideStatusBox.Text = "Show Status Box";
            this.MenuItemHideStatusBox.Click += new System.EventHandler(this.MenuItemHideStatusBox_Click);
            // 
            // MenuItemHideStatusBar
            // 
            this.MenuItemHideStatusBar.Checked = true;
            this.MenuItemHideStatusBar.CheckOnClick = true;
            this.MenuItemHideStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemHideStatusBar.Name = "MenuItemHideStatusBar";
            this.MenuItemHideStatusBar.Size = new System.Drawing.Size(160, 22);
            this.MenuItemHideStatusBar.Text = "Show Status Bar";
            this.MenuItemHideStatusBar.Click += new System.EventHandler(this.MenuItemHideStatusBar_Click);
            // 
            // buttonClearListBox
            // 
            this.buttonClearListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClearListBox.Location = new System.Drawing.Point(449, 372);
            this.buttonClearListBox.Name = "buttonClearListBox";
            this.buttonClearListBox.Size = new System.Drawing.Size(22, 78);
            this.buttonClearListBox.TabIndex = 12;
            this.buttonClearListBox.Text = "C\r\nL\r\nE\r\nA\r\nR";
            this.buttonClearListBox.UseVisualStyleBackColor = true;
            this.buttonClearListBox.Click += new System.EventHandler(this.buttonClearListBox_Click);
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.BackColor = System.Drawing.Color.Transparent;
            this.tabPageAbout.Controls.Add(this.listViewAbout);
            this.tabPageAbout.Controls.Add(this.textBoxAboutHeader);
            this.tabPageAbout.Location = new System.Drawing.Point(4, 22);
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.Size = new System.Drawing.Size(461, 342);
            this.tabPageAbout.TabIndex = 3;
            this.tabPageAbout.Text = "About";
            this.tabPageAbout.UseVisualStyleBackColor = true;
            // 
            // listViewAbout
            // 
            this.listViewAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewAbout.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderProperty,
            this.columnHeaderValue});
            this.listViewAbout.Location = new System.Drawing.Point(3, 71);
            this.listViewAbout.Name = "listViewAbout";
            this.listViewAbout.Size = new System.Drawing.Size(455, 268);
            this.listViewAbout.TabIndex = 5;
            this.listViewAbout.UseCompatibleStateImageBehavior = false;
            this.listViewAbout.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderProperty
            // 
            this.columnHeaderProperty.Text = "Property";
            this.columnHeaderProperty.Width = 170;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 231;
            // 
            // textBoxAboutHeader
            // 
            this.textBoxAboutHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAboutHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxAboutHeader.Location = new System.Drawing.Point(3, 3);
            this.textBoxAboutHeader.Multiline = true;
            this.textBoxAboutHeader.Name = "textBoxAboutHeader";
            this.textBoxAboutHeader.ReadOnly = true;
            this.textBoxAboutHeader.Size = new System.Drawing.Size(455, 62);
            this.textBoxAboutHeader.TabIndex = 0;
            // 
            // tabPageSetUp
            // 
            this.tabPageSetUp.BackColor = System.Drawing.Color.Transparent;
            this.tabPageSetUp.Controls.Add(this.buttonSetupSave);
            this.tabPageSetUp.Controls.Add(this.panelSetUp);
            this.tabPageSetUp.Location = new System.Drawing.Point(4, 22);
            this.tabPageSetUp.Name = "tabPageSetUp";
            this.tabPageSetUp.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSetUp.Size = new System.Drawing.Size(461, 342);
            this.tabPageSetUp.TabIndex = 0;
            this.tabPageSetUp.Text = "Configuration";
            this.tabPageSetUp.UseVisualStyleBackColor = true;
            // 
            // buttonSetupSave
            // 
            this.buttonSetupSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetupSave.Location = new System.Drawing.Point(372, 316);
            this.buttonSetupSave.Name = "buttonSetupSave";
            this.buttonSetupSave.Size = new System.Drawing.Size(80, 22);
            this.buttonSetupSave.TabIndex = 4;
            this.buttonSetupSave.Text = "Save";
            this.buttonSetupSave.UseVisualStyleBackColor = true;
            // 
            // panelSetUp
            // 
            this.panelSetUp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSetUp.BackColor = System.Drawing.SystemColors.Control;
            this.panelSetUp.Location = new System.Drawing.Point(3, 3);
            this.panelSetUp.Name = "panelSetUp";
            this.panelSetUp.Size = new System.Drawing.Size(458, 307);
            this.panelSetUp.TabIndex = 3;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageSetUp);
            this.tabControl.Controls.Add(this.tabPageAbout);
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(469, 368);
            this.tabControl.TabIndex = 5;
            // 
            // AppletBaseForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(473, 481);
            this.ContextMenuStrip = this.contextMenuStripHideCntrls;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.listBoxStatus);
            this.Controls.Add(this.labelStatusBar);
            this.Controls.Add(this.buttonClearListBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AppletBaseForm";
            this.Load += new System.EventHandler(this.AppletBaseForm_Load);
            this.contextMenuStripHideCntrls.ResumeLayout(false);
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.tabPageSetUp.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Matches UpdateStatusListbox, which m_setListBoxDelegate wraps for BeginInvoke.
        /// </summary>
        protected delegate void SetListboxStatusValue(string status);
        /// <summary>
        /// Matches SetText, so SetText can marshal itself onto the UI thread through Invoke.
        /// </summary>
        protected delegate void SetTextCallback(string text);
    }
}
