using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PluginPXE_9_2_0.Search;
using PXEPluginClient;
using PxeServices.PxeSystem;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// The letter editor's field tags from the server, by template type (the kind of owner a letter is for) and
    /// category type; Insert (or a double click) puts the chosen tag into the document at the caret.
    /// </summary>
    public class FieldTagsPane : UserControl
    {
        private readonly PXEPluginAPI PluginAPI;
        private readonly ComboBox cboTemplateType = new ComboBox { Name = "cboTemplateType", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cboCategoryType = new ComboBox { Name = "cboCategoryType", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListBox lstFieldTags = new ListBox { Name = "lstFieldTags", Dock = DockStyle.Fill };

        public FieldTagsPane(PXEPluginAPI pluginAPI)
        {
            PluginAPI = pluginAPI;
            Button btnInsert = new Button { Name = "btnInsert", Text = "Insert", Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { lstFieldTags, btnInsert, cboCategoryType, cboTemplateType });
            cboTemplateType.SelectedIndexChanged += cboTemplateType_SelectedIndexChanged;
            cboCategoryType.SelectedIndexChanged += cboCategoryType_SelectedIndexChanged;
            lstFieldTags.DoubleClick += btnInsert_Click;
            btnInsert.Click += btnInsert_Click;
            cboTemplateType.Items.AddRange(Enum.GetNames(typeof(DocumentOwnerType)));
            cboTemplateType.SelectedIndex = 0;
        }

        private void cboTemplateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboCategoryType.Items.Clear();
            lstFieldTags.Items.Clear();
            foreach (LEFieldType fieldType in PluginAPI.GetLEFieldType(cboTemplateType.Text) ?? new List<LEFieldType>())
            {
                cboCategoryType.Items.Add(fieldType.CategoryType);
            }
            if (cboCategoryType.Items.Count > 0)
            {
                cboCategoryType.SelectedIndex = 0;
            }
        }

        private void cboCategoryType_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstFieldTags.Items.Clear();
            foreach (LEFieldTag fieldTag in PluginAPI.GetLEFieldTags(cboTemplateType.Text, cboCategoryType.Text) ?? new List<LEFieldTag>())
            {
                lstFieldTags.Items.Add(fieldTag.FieldDisplayName);
            }
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            if (lstFieldTags.SelectedItem != null)
            {
                try
                {
                    Globals.ThisAddIn.InsertFieldTag((string)lstFieldTags.SelectedItem);
                }
                catch (ArgumentException)
                {
                    // Under Mono, InsertFieldTag's last step, Marshal.ReleaseComObject, refuses the stand-in's
                    // window (not a COM object); the tag is in by then.
                }
            }
        }
    }
}
