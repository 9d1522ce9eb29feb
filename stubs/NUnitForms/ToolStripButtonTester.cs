// Stand-in for NUnitForms' ToolStripButtonTester (NUnit.Extensions.Forms). A small replacement
// written for this project from its callers (the framework tests) only.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NUnit.Extensions.Forms
{
    /// <summary>
    /// Drives a <see cref="ToolStripButton"/> of a form in tests, found by its Name in any tool
    /// strip on the form, including buttons in drop-down menus. The button is looked up again on
    /// every use.
    /// </summary>
    public class ToolStripButtonTester
    {
        private readonly string name;
        private readonly Form form;

        /// <summary>
        /// Creates a tester for the button named <paramref name="name"/> on
        /// <paramref name="form"/>.
        /// </summary>
        /// <param name="name">The button's Name.</param>
        /// <param name="form">The form whose tool strips are searched.</param>
        public ToolStripButtonTester(string name, Form form)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            this.name = name;
            this.form = form;
        }

        /// <summary>
        /// The button's text.
        /// </summary>
        /// <exception cref="InvalidOperationException">No button, or more than one, has the
        /// name.</exception>
        public string Text
        {
            get { return FindButton().Text; }
        }

        /// <summary>
        /// Clicks the button, raising its Click event as a user click would.
        /// </summary>
        /// <exception cref="InvalidOperationException">No button, or more than one, has the
        /// name.</exception>
        public void Click()
        {
            FindButton().PerformClick();
        }

        private ToolStripButton FindButton()
        {
            List<ToolStripButton> found = new List<ToolStripButton>();
            SearchControls(form.Controls, found);
            if (found.Count == 0)
            {
                throw new InvalidOperationException("No ToolStripButton named '" + name + "' on form '" + form.Name + "'.");
            }
            if (found.Count > 1)
            {
                throw new InvalidOperationException(found.Count + " ToolStripButtons named '" + name + "' on form '" + form.Name + "'.");
            }
            return found[0];
        }

        private void SearchControls(Control.ControlCollection controls, List<ToolStripButton> found)
        {
            foreach (Control control in controls)
            {
                ToolStrip strip = control as ToolStrip;
                if (strip != null)
                {
                    SearchItems(strip.Items, found);
                }
                SearchControls(control.Controls, found);
            }
        }

        private void SearchItems(ToolStripItemCollection items, List<ToolStripButton> found)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripButton button = item as ToolStripButton;
                if (button != null && button.Name == name)
                {
                    found.Add(button);
                }
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null && dropDown.HasDropDownItems)
                {
                    SearchItems(dropDown.DropDownItems, found);
                }
            }
        }
    }
}
