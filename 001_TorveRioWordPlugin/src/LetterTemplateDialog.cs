/*
 * Asks for a letter template's name and category and, on OK, uploads the active document as that
 * template before closing. The category list comes from the plugin API once, in the constructor.
 * The OK handler looks up the signed-in user's current entity and employee id and passes them,
 * with the chosen name and category, to the add-in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PXEPluginClient;
using PxeServices.PxeSystem;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// The name and the letter category (GetLETemplateCategories) of a new letter template. OK uploads the active
    /// document as that template (ThisAddIn.SaveNewTemplate) for the signed-in user's entity and employee.
    /// </summary>
    public class LetterTemplateDialog : Form
    {
        private readonly PXEPluginAPI PluginAPI;
        private readonly TextBox txtTemplateName = new TextBox { Name = "txtTemplateName", Left = 100, Top = 15, Width = 260 };
        private readonly ComboBox cboCategory = new ComboBox { Name = "cboCategory", Left = 100, Top = 45, Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Category" };

        public LetterTemplateDialog(PXEPluginAPI pluginAPI)
        {
            PluginAPI = pluginAPI;
            Text = "Save As TorveRio Letter Template";
            Width = 390;
            Height = 150;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // There is no DialogResult here: the click handler closes the form itself, and only
            // after the upload has returned.
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 190, Top = 80 };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 285, Top = 80, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            // A null list from GetLETemplateCategories leaves the combo box empty.
            cboCategory.Items.AddRange((pluginAPI.GetLETemplateCategories() ?? new List<LECategory>()).ToArray());
            Controls.AddRange(new Control[] { new Label { Text = "Template name:", Left = 15, Top = 18, Width = 85 }, txtTemplateName,
                new Label { Text = "Category:", Left = 15, Top = 48 }, cboCategory, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string LetterTemplateName { get { return txtTemplateName.Text; } }
        /// <summary>
        /// Gives 0 when no category is picked, and the upload is still made with that 0.
        /// </summary>
        public int LetterTemplateCategory { get { return (cboCategory.SelectedItem as LECategory)?.ID ?? 0; } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Keeps the part after the first backslash: "agency\jdoe" gives "jdoe".
            string userName = PluginAPI.UserName.Split('\\')[1];
            Entity entity = PluginAPI.GetUserCurrentEntity(userName);
            Globals.ThisAddIn.SaveNewTemplate(entity.ID, entity.Name, PluginAPI.GetEmployeeID(userName), LetterTemplateCategory, LetterTemplateName);
            DialogResult = DialogResult.OK;
        }
    }
}
