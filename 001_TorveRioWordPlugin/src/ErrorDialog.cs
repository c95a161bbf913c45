/*
 * Shows an error message above a scrollable, read-only box of its details; the form closes with OK
 * or Enter.
 */
using System.Windows.Forms;

namespace TorveRio.PluginUtility.NextGen.Utils
{
    /// <summary>
    /// An error's message with its details below it, and OK.
    /// </summary>
    public class ErrorDialog : Form
    {
        public ErrorDialog(string message, string details)
        {
            Text = "Error";
            Width = 450;
            Height = 300;
            // Added first so it docks last and fills only the space that the label and the button
            // leave.
            Controls.Add(new TextBox { Text = details, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill });
            Controls.Add(new Label { Text = message, Dock = DockStyle.Top, Height = 40 });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
