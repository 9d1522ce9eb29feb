namespace Dravotix.MVCFramework.Common
{
    partial class PinnableControlWrapper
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

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel controlNameLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton pushpinBtn;
        private System.Windows.Forms.Control control;
        private System.Drawing.Image pushPinNormal;
        private System.Drawing.Image pushPinPushed;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PinnableControlWrapper));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.controlNameLabel = new System.Windows.Forms.ToolStripLabel();
            this.pushpinBtn = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.controlNameLabel,
            this.pushpinBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(211, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "flyOutToolStrip";
            // 
            // controlNameLabel
            // 
            this.controlNameLabel.Name = "controlNameLabel";
            this.controlNameLabel.Size = new System.Drawing.Size(78, 22);
            this.controlNameLabel.Text = "toolStripLabel1";
            // 
            // pushpinBtn
            // 
            this.pushpinBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.pushpinBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pushpinBtn.Image = ((System.Drawing.Image)(resources.GetObject("pushpinBtn.Image")));
            this.pushpinBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pushpinBtn.Name = "pushpinBtn";
            this.pushpinBtn.Size = new System.Drawing.Size(23, 22);
            this.pushpinBtn.Text = "toolStripButton1";
            this.pushpinBtn.Click += new System.EventHandler(this.pushpinBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(211, 201);
            this.panel1.TabIndex = 1;
            // 
            // PinnableControlWrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "PinnableControlWrapper";
            this.Size = new System.Drawing.Size(211, 226);
            this.Enter += new System.EventHandler(this.ControlWrapper_Enter);
            this.Leave += new System.EventHandler(this.ControlWrapper_Leave);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
