namespace Dravotix.MVCFramework.Plugin
{
    partial class SynchronizationProgressBarForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ProgressBar fileSyncPB;
        private System.Windows.Forms.Label fileSyncLabel;
        private System.Windows.Forms.ProgressBar totalPB;
        private System.Windows.Forms.Label label2;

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

        private void InitializeComponent()
        {
            this.fileSyncPB = new System.Windows.Forms.ProgressBar();
            this.fileSyncLabel = new System.Windows.Forms.Label();
            this.totalPB = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // fileSyncPB
            // 
            this.fileSyncPB.Location = new System.Drawing.Point(12, 25);
            this.fileSyncPB.Name = "fileSyncPB";
            this.fileSyncPB.Size = new System.Drawing.Size(268, 23);
            this.fileSyncPB.TabIndex = 0;
            // 
            // fileSyncLabel
            // 
            this.fileSyncLabel.AutoSize = true;
            this.fileSyncLabel.Location = new System.Drawing.Point(12, 9);
            this.fileSyncLabel.Name = "fileSyncLabel";
            this.fileSyncLabel.Size = new System.Drawing.Size(95, 13);
            this.fileSyncLabel.TabIndex = 1;
            this.fileSyncLabel.Text = "Synchronizing File:";
            // 
            // totalPB
            // 
            this.totalPB.Location = new System.Drawing.Point(12, 67);
            this.totalPB.Name = "totalPB";
            this.totalPB.Size = new System.Drawing.Size(268, 23);
            this.totalPB.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Total Progress:";
            // 
            // SynchronizationProgressBarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 113);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.totalPB);
            this.Controls.Add(this.fileSyncLabel);
            this.Controls.Add(this.fileSyncPB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SynchronizationProgressBarForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Synchronizing Files: 0%";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
