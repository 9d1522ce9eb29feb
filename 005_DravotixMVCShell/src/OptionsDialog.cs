/*
 * Lets the user edit three values of Properties.Settings.Default: the plug-in folder, the plug-in
 * sync flag and the plug-in update folder. The values go from settings to controls once, at
 * construction, and come back only through okButton_Click. The Cancel button has no Click handler,
 * so closing through it or Escape changes nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravotix.MVCShell {
    /// <summary>
    /// Tools > Options: the plug-in folder, plug-in sync on/off and the folder updates come from.
    /// OK writes the values into the settings, which are saved when the application exits; Cancel
    /// drops them.
    /// </summary>
    public class OptionsDialog : Form {
        /// <summary>
        /// Creates the dialog filled with the current settings
        /// </summary>
        public OptionsDialog() {
            // InitializeComponent must run first, because it creates the controls filled on the
            // next lines; before it those fields are null.
            InitializeComponent();
            pluginDirectoryTextBox.Text = Properties.Settings.Default.PluginDirectory;
            syncPluginsCheckBox.Checked = Properties.Settings.Default.SyncPlugins;
            pluginUpdateDirectoryTextBox.Text = Properties.Settings.Default.PluginUpdateDirectory;
        }

        /// <summary>
        /// Assigning to Settings.Default changes only the in-memory values; nothing is persisted
        /// here. Text is copied as typed, so an empty or mistyped path is stored unchecked.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
            Properties.Settings.Default.PluginDirectory = pluginDirectoryTextBox.Text;
            Properties.Settings.Default.SyncPlugins = syncPluginsCheckBox.Checked;
            Properties.Settings.Default.PluginUpdateDirectory = pluginUpdateDirectoryTextBox.Text;
        }

        #region designer

        private IContainer components = null;
        private Label pluginDirectoryLabel;
        private TextBox pluginDirectoryTextBox;
        private CheckBox syncPluginsCheckBox;
        private Label pluginUpdateDirectoryLabel;
        private TextBox pluginUpdateDirectoryTextBox;
        private Button okButton;
        private Button cancelButton;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton and CancelButton tie Enter to OK and Escape to Cancel. TabIndex runs 0 to
        /// 4, from the plug-in folder box to Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.pluginDirectoryLabel = new Label();
            this.pluginDirectoryTextBox = new TextBox();
            this.syncPluginsCheckBox = new CheckBox();
            this.pluginUpdateDirectoryLabel = new Label();
            this.pluginUpdateDirectoryTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // pluginDirectoryLabel
            // 
            this.pluginDirectoryLabel.Location = new Point(12, 12);
            this.pluginDirectoryLabel.Name = "pluginDirectoryLabel";
            this.pluginDirectoryLabel.Size = new Size(360, 16);
            this.pluginDirectoryLabel.Text = "Plug-in folder:";
            // 
            // pluginDirectoryTextBox
            // 
            this.pluginDirectoryTextBox.Location = new Point(12, 30);
            this.pluginDirectoryTextBox.Name = "pluginDirectoryTextBox";
            this.pluginDirectoryTextBox.Size = new Size(360, 20);
            this.pluginDirectoryTextBox.TabIndex = 0;
            // 
            // syncPluginsCheckBox
            // 
            this.syncPluginsCheckBox.Location = new Point(12, 60);
            this.syncPluginsCheckBox.Name = "syncPluginsCheckBox";
            this.syncPluginsCheckBox.Size = new Size(360, 20);
            this.syncPluginsCheckBox.TabIndex = 1;
            this.syncPluginsCheckBox.Text = "Update plug-ins at start";
            // 
            // pluginUpdateDirectoryLabel
            // 
            this.pluginUpdateDirectoryLabel.Location = new Point(12, 88);
            this.pluginUpdateDirectoryLabel.Name = "pluginUpdateDirectoryLabel";
            this.pluginUpdateDirectoryLabel.Size = new Size(360, 16);
            this.pluginUpdateDirectoryLabel.Text = "Plug-in update folder:";
            // 
            // pluginUpdateDirectoryTextBox
            // 
            this.pluginUpdateDirectoryTextBox.Location = new Point(12, 106);
            this.pluginUpdateDirectoryTextBox.Name = "pluginUpdateDirectoryTextBox";
            this.pluginUpdateDirectoryTextBox.Size = new Size(360, 20);
            this.pluginUpdateDirectoryTextBox.TabIndex = 2;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(216, 140);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(297, 140);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(384, 175);
            this.Controls.Add(this.pluginDirectoryLabel);
            this.Controls.Add(this.pluginDirectoryTextBox);
            this.Controls.Add(this.syncPluginsCheckBox);
            this.Controls.Add(this.pluginUpdateDirectoryLabel);
            this.Controls.Add(this.pluginUpdateDirectoryTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
