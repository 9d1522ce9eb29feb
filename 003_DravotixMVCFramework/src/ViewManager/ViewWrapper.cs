namespace Dravotix.MVCFramework.ViewManager {
    using Common;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// A wrapper class that wraps a view in layout information.
    /// Typically, only ViewLayoutManager and View layouts will
    /// reference this Wrapper class.
    /// </summary>
    public class ViewWrapper : UserControl {
        private ViewLayoutNode node;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.ToolStripLabel viewImageButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// This event is invoked when the user clicks on the minimize 
        /// button located in the upper right hand corner of the 
        /// ViewWrapper.  If the ViewWrapper has a parent ContentView,
        /// then it will minimize the view to the ContentView's toolbar.  
        /// If it does not have a parent ContentView, then nothing 
        /// happens.
        /// </summary>
        public event OnViewMinimized ViewMinimized;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="node">The layout node holding the view to wrap.</param>
        public ViewWrapper(ViewLayoutNode node) {
            // A null node is logged and construction stops before InitializeComponent, leaving a
            // wrapper with no child controls and a null Node.
            if (node == null) {
                LoggingTools.SendToLog("ViewWrapper.cs: Argument node is null.", LoggingCategories.ERROR, 100);
                return;
            }

            InitializeComponent();

            this.node = node;

            Dock = DockStyle.Fill;

            // Only a view that is a Control is hosted in the panel. The image, name and toolbar
            // setting below are read from any view.
            if (typeof(Control).IsInstanceOfType(node.View)) {
                mainPanel.Controls.Add((Control) node.View);
            }

            viewImageButton.Image = node.View.ViewImage;

            viewImageButton.Text = node.View.Name;

            // Hiding the toolbar also hides the minimize button.
            toolStrip1.Visible = node.View.ToolBarVisible;
        }

        /// <summary>
        /// Getter method.
        /// </summary>
        public ViewLayoutNode Node {
            get { return node; }
        }

        private void toolStripButton1_Click(object sender, EventArgs e) {
            // With no subscriber the click does nothing. The handler receives the node, not the
            // wrapper.
            if (ViewMinimized != null) {
                ViewMinimized(node);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// RightToLeft on the strip puts the minimize button at the right edge and the
        /// right-aligned view label at the left.
        /// </summary>
        private void InitializeComponent() {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.viewImageButton = new System.Windows.Forms.ToolStripLabel();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripButton1,
                this.viewImageButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStrip1.Size = new System.Drawing.Size(150, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "_";
            this.toolStripButton1.ToolTipText = "Minimize";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // viewImageButton
            // 
            this.viewImageButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.viewImageButton.Name = "viewImageButton";
            this.viewImageButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.viewImageButton.Size = new System.Drawing.Size(78, 22);
            this.viewImageButton.Text = "toolStripLabel1";
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 25);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(150, 125);
            this.mainPanel.TabIndex = 1;
            // 
            // ViewWrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ViewWrapper";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
