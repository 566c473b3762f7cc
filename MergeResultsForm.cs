/*
 * Shows a block of text in a window filled by one multiline box that cannot be edited and scrolls
 * both ways instead of wrapping.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace Gilma
{
    /// <summary>
    /// Shows the text of a merge that went wrong in a read-only box that scrolls.
    /// </summary>
    public class MergeResultsForm : Form
    {
        private TextBox textBoxResults;

        public MergeResultsForm()
        {
            InitializeComponent();
        }

        public void setContent(string content)
        {
            // A bare \n does not start a new line in a multiline TextBox, so each one becomes the
            // platform newline; a null content throws here.
            this.textBoxResults.Text = content.Replace("\n", Environment.NewLine);
        }

        #region Form Specific Stuff

        private void InitializeComponent()
        {
            this.textBoxResults = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxResults
            // 
            this.textBoxResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxResults.Multiline = true;
            this.textBoxResults.Name = "textBoxResults";
            this.textBoxResults.ReadOnly = true;
            this.textBoxResults.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxResults.TabIndex = 0;
            this.textBoxResults.WordWrap = false;
            // 
            // MergeResultsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.textBoxResults);
            this.Name = "MergeResultsForm";
            this.Text = "Merge Results";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
