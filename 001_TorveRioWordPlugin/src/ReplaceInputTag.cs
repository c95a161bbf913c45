/*
 * Builds one label and one text box per input tag at run time. On OK it copies the boxes' text
 * into replacementValues, so index i holds the value for inputTags[i]. Cancel leaves
 * replacementValues empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PXEPluginClient;
using PxeServices.PxeSystem;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// Asks for a value for each input tag found in a TorveRio document; OK gives them in replacementValues, in the
    /// order of the tags.
    /// </summary>
    public class ReplaceInputTag : Form
    {
        public List<string> replacementValues = new List<string>();
        private readonly List<TextBox> txtValues = new List<TextBox>();

        public ReplaceInputTag(PXEPluginAPI pluginAPI, int entityID, List<LEInputTag> inputTags)
        {
            Text = "TorveRio Input Tags";
            Width = 390;
            // The form grows 30 pixels per tag: three tags give a height of 200.
            Height = 110 + 30 * inputTags.Count;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            for (int i = 0; i < inputTags.Count; i++)
            {
                Controls.Add(new Label { Text = inputTags[i].InputTag + ":", Left = 15, Top = 18 + 30 * i, Width = 120 });
                txtValues.Add(new TextBox { Name = "txtValue" + i, Left = 140, Top = 15 + 30 * i, Width = 220 });
            }
            // The buttons go one 30-pixel row below the last box: with three tags, at 110.
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 190, Top = 20 + 30 * inputTags.Count };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 285, Top = btnOK.Top, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(txtValues.ToArray());
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The boxes are read only here, so typed text reaches replacementValues only through
            // OK.
            replacementValues = txtValues.Select(t => t.Text).ToList();
            DialogResult = DialogResult.OK;
        }
    }
}
