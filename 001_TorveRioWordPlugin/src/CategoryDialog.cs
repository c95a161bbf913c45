/*
 * Collects a file name, a description and an optional document category in a fixed-size modal
 * form; the caller shows it, then reads FileName, Description and TFCategoryID. The category list
 * is filled once, in the constructor, from the plugin API. Both buttons carry a DialogResult, so
 * either one closes the form without a click handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PXEPluginClient;
using PxeServices.Documents;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// The file name, description and document category (one of GetCategories, or none) of a document saved to TorveRio.
    /// </summary>
    public class CategoryDialog : Form
    {
        private readonly TextBox txtFileName = new TextBox { Name = "txtFileName", Left = 100, Top = 15, Width = 260 };
        private readonly TextBox txtDescription = new TextBox { Name = "txtDescription", Left = 100, Top = 45, Width = 260 };
        /// <summary>
        /// DisplayMember makes each DocCategory show its Description, while SelectedItem keeps the
        /// whole object for TFCategoryID to read back.
        /// </summary>
        private readonly ComboBox cboCategory = new ComboBox { Name = "cboCategory", Left = 100, Top = 75, Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Description" };

        public CategoryDialog(PXEPluginAPI pluginAPI)
        {
            Text = "Save To TorveRio";
            Width = 390;
            Height = 180;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 190, Top = 110, DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 285, Top = 110, DialogResult = DialogResult.Cancel };
            // A null list from GetCategories becomes an empty one, so the combo box stays empty
            // and TFCategoryID then stays null.
            cboCategory.Items.AddRange((pluginAPI.GetCategories() ?? new List<DocCategory>()).ToArray<object>());
            Controls.AddRange(new Control[] { new Label { Text = "File name:", Left = 15, Top = 18 }, txtFileName,
                new Label { Text = "Description:", Left = 15, Top = 48 }, txtDescription,
                new Label { Text = "Category:", Left = 15, Top = 78 }, cboCategory, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Setting FileName or Description before the form is shown fills in that box.
        /// </summary>
        public string FileName { get { return txtFileName.Text; } set { txtFileName.Text = value; } }
        public string Description { get { return txtDescription.Text; } set { txtDescription.Text = value; } }
        public int? TFCategoryID { get { return (cboCategory.SelectedItem as DocCategory)?.TFCategoryID; } }
    }
}
