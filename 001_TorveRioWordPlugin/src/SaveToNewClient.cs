/*
 * Lets the user search the current entity's clients, pick one, and give a file name, description
 * and category for saving there. Search replaces the client list with the results of
 * SimpleSearchExtClient for the entered text. OK turns the selected result into a DocTarget for
 * that client's profile and closes the form with OK, even when nothing is picked. The caller reads
 * theNewTarget, FileName, Description and TFCategoryID afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PXEPluginClient;
using PxeServices.Crm;
using PxeServices.Documents;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// Saves a document to another client: finds clients (SimpleSearchExtClient) and picks one as theNewTarget, with
    /// the file name, description and document category (GetCategories). theNewTarget stays null unless OK is clicked
    /// with a client picked.
    /// </summary>
    public class SaveToNewClient : Form
    {
        public DocTarget theNewTarget;
        private readonly PXEPluginAPI PluginAPI;
        /// <summary>
        /// Scopes every client search that btnGo_Click makes.
        /// </summary>
        private readonly int entityID;
        private readonly TextBox txtSearch = new TextBox { Name = "txtSearch", Left = 100, Top = 15, Width = 175 };
        /// <summary>
        /// Shows each result's ClientName; the selected item stays the search result object, which
        /// btnOK_Click casts back.
        /// </summary>
        private readonly ListBox lstClients = new ListBox { Name = "lstClients", Left = 100, Top = 45, Width = 260, Height = 95, DisplayMember = "ClientName" };
        private readonly TextBox txtFileName = new TextBox { Name = "txtFileName", Left = 100, Top = 150, Width = 260 };
        private readonly TextBox txtDescription = new TextBox { Name = "txtDescription", Left = 100, Top = 180, Width = 260 };
        private readonly ComboBox cboCategory = new ComboBox { Name = "cboCategory", Left = 100, Top = 210, Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Description" };

        public SaveToNewClient(PXEPluginAPI pluginAPI, int entityID)
        {
            PluginAPI = pluginAPI;
            this.entityID = entityID;
            Text = "Save To Another TorveRio Client";
            Width = 390;
            Height = 315;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button btnGo = new Button { Name = "btnGo", Text = "Search", Left = 285, Top = 13 };
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 190, Top = 245 };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 285, Top = 245, DialogResult = DialogResult.Cancel };
            btnGo.Click += btnGo_Click;
            btnOK.Click += btnOK_Click;
            cboCategory.Items.AddRange((pluginAPI.GetCategories() ?? new List<DocCategory>()).ToArray<object>());
            Controls.AddRange(new Control[] { new Label { Text = "Client:", Left = 15, Top = 18 }, txtSearch, btnGo, lstClients,
                new Label { Text = "File name:", Left = 15, Top = 153 }, txtFileName,
                new Label { Text = "Description:", Left = 15, Top = 183 }, txtDescription,
                new Label { Text = "Category:", Left = 15, Top = 213 }, cboCategory, btnOK, btnCancel });
            // No AcceptButton is set, so Enter does not click OK unless OK has the focus.
            CancelButton = btnCancel;
        }

        public string FileName { get { return txtFileName.Text; } }
        public string Description { get { return txtDescription.Text; } }
        /// <summary>
        /// Gives null when no category is picked, as it is when a null GetCategories list leaves
        /// the box empty.
        /// </summary>
        public int? TFCategoryID { get { return (cboCategory.SelectedItem as DocCategory)?.TFCategoryID; } }

        private void btnGo_Click(object sender, EventArgs e)
        {
            lstClients.Items.Clear();
            // A null search result becomes an empty list, so the box is just cleared.
            lstClients.Items.AddRange((PluginAPI.SimpleSearchExtClient(entityID, txtSearch.Text) ?? new ClientSearchResultList2()).ToArray<object>());
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ClientSearchResult2 client = lstClients.SelectedItem as ClientSearchResult2;
            if (client != null)
            {
                // The client's profile id serves as both owner and referenced object, typed as a
                // client; GroupID is left at 0 and GroupName at null.
                theNewTarget = new DocTarget { OwnerID = client.ProfileId, RefID = client.ProfileId, RefIDType = (int)TFObjectTypes.Client, Name = "C" };
            }
            DialogResult = DialogResult.OK;
        }
    }
}
