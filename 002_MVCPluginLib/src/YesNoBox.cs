/*
 * Borderless, semi-transparent Yes/No dialog whose buttons return DialogResult.Yes or
 * DialogResult.No.
 */
using System.Windows.Forms;

namespace MVCPluginLib
{
    public partial class YesNoBox : Form
    {
        public YesNoBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the given question in the label.
        /// </summary>
        public YesNoBox(string question)
        {

            InitializeComponent();
            questionText.Text = question;
        }

        
    }
}
