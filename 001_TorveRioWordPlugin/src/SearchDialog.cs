/*
 * Lets the user search one of five record kinds and pick a document target from the results.
 * Typing restarts a 500 ms timer whose tick, or the Go button, runs DoSearch; it clears the grid
 * and tree, sends the combo's index to one search method that fills the grid, then resizes the
 * layout. Entering a grid row either loads a client or prospect summary into the tree, where
 * picking a keyed node builds theTarget, or, for the other kinds, builds theTarget straight from
 * the row. Tree node keys are "prefix:ID" strings kept in allNodes so later document groups can
 * hang under their owner, and treeDetails_AfterSelect parses the same strings back. The Add button
 * names theTarget by its owner type and closes the dialog with OK.
 */
using TorveRio.PluginUtility.NextGen.Utils;
using PluginPXE_9_2_0.Search;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorveRio.WordPlugin
{
    public partial class SearchDialog : Form
    {
        #region Private Objects

        /// <summary>
        /// Prefixes that start the tree node keys and tags built below. treeDetails_AfterSelect
        /// splits a tag on ':' and GetObjectType turns the first part back into an owner type, so a
        /// prefix must not contain ':' itself.
        /// </summary>
        const string POLICY_IND = "Po";
        const string CLAIM_IND = "Cl";
        const string PROFILE_IND = "Pr";
        const string INDIVIDUAL_IND = "Ind";
        const string PROSPECT_IND = "Pros";
        const string PROSPECTINDIVIDUAL_IND = "PInd";
        const string SUBMISSION_IND = "Sub";

        #endregion Private Objects

        #region Form Variables

        /// <summary>
        /// The selection built by gridResults_RowEnter or treeDetails_AfterSelect. It is replaced
        /// on each new selection and set to null when a tree node without a tag is picked;
        /// btnOK_Click only adds its Name.
        /// </summary>
        public DocTarget theTarget;
        /// <summary>
        /// Connection that serves every search and every summary lookup, always called with
        /// theEntityId as its first argument.
        /// </summary>
        private PXEPluginClient.PXEPluginAPI PluginAPI = null;
        private ThisAddIn xePlugin;
        private int theEntityId;
        /// <summary>
        /// Profile of the current selection. DoSearch resets it to 0, and row entry or tree
        /// selection sets it again.
        /// </summary>
        private int theProfileID = 0;
        /// <summary>
        /// Maps each tree key (for example "Po:88") to its node for the summary now shown. Document
        /// groups use it to find their owner node, and it is cleared each time a new summary is
        /// drawn.
        /// </summary>
        private Dictionary<string, TreeNode> allNodes;

        #endregion Form Variables

        #region Public Methods

        /// <summary>
        /// Fields are set before the combo index is chosen because selecting index 0 runs
        /// cbSearchType_SelectedIndexChanged, which builds the grid columns. The grid has no
        /// columns before that call.
        /// </summary>
        public SearchDialog(ThisAddIn thePlugin, PXEPluginClient.PXEPluginAPI connection, int entityID)
        {
            InitializeComponent();
            xePlugin = thePlugin;
            this.allNodes = new System.Collections.Generic.Dictionary<string, TreeNode>();
            this.theEntityId = entityID;
            this.PluginAPI = connection;
            cbSearchType.SelectedIndex = 0;
        }

        void InitializeGrid()
        {
            // Any earlier target belongs to the previous search kind, so Add stays disabled until
            // a new row or node is chosen.
            btnOK.Enabled = false;
            gridResults.Columns.Clear();

            switch (cbSearchType.SelectedIndex)
            {
                case 0:
                    InitializeClientGrid();
                    break;

                case 1:
                    InitializeProspectGrid();
                    break;

                case 2:
                    InitializeContactGrid();
                    break;

                case 3:
                    InitializeIndividualGrid();
                    break;

                case 4:
                    InitializePolicyGrid();
                    break;

                // Covers an index of -1 (nothing chosen) by falling back to the client layout.
                default:
                    InitializeClientGrid();
                    break;
            }
        }

        /// <summary>
        /// Columns must stay in the same order as the value array in DoClientSearch, because rows
        /// are added by position. The hidden ProfileID column is read by name when a row is entered
        /// and when the open button is pressed.
        /// </summary>
        void InitializeClientGrid()
        {
            gridResults.Columns.Add("SortName", "Sort Name");
            gridResults.Columns.Add("ClientName", "Name");
            gridResults.Columns.Add("ClientID", "Client ID");
            gridResults.Columns.Add("ClientAddress", "Address");
            gridResults.Columns.Add("ClientCity", "City");
            gridResults.Columns.Add("ClientState", "State");
            gridResults.Columns.Add("ClientZip", "Zip Code");
            gridResults.Columns.Add("ClientType", "Type");
            gridResults.Columns.Add("Status", "Status");
            gridResults.Columns.Add("ProfileID", "ID");
            gridResults.Columns["ProfileID"].Visible = false;
        }

        /// <summary>
        /// Unlike the client grid, there is no visible ID column: nine columns match the nine
        /// values that DoProspectSearch adds.
        /// </summary>
        void InitializeProspectGrid()
        {
            gridResults.Columns.Add("SortName", "Sort Name");
            gridResults.Columns.Add("ProspectName", "Name");
            gridResults.Columns.Add("ProspectAddress", "Address");
            gridResults.Columns.Add("ProspectCity", "City");
            gridResults.Columns.Add("ProspectState", "State");
            gridResults.Columns.Add("ProspectZip", "Zip Code");
            gridResults.Columns.Add("ProspectType", "Type");
            gridResults.Columns.Add("Status", "Status");
            gridResults.Columns.Add("ProfileID", "ID");
            gridResults.Columns["ProfileID"].Visible = false;
        }

        /// <summary>
        /// Nine columns in the order DoContactSearch fills them, with the status column holding the
        /// text "Active" or "Inactive".
        /// </summary>
        void InitializeContactGrid()
        {
            gridResults.Columns.Add("SortName", "Sort Name");
            gridResults.Columns.Add("ContactName", "Name");
            gridResults.Columns.Add("ContactAddress", "Address");
            gridResults.Columns.Add("ContactCity", "City");
            gridResults.Columns.Add("ContactState", "State");
            gridResults.Columns.Add("ContactZip", "Zip Code");
            gridResults.Columns.Add("ContactType", "Type");
            gridResults.Columns.Add("Status", "Status");
            gridResults.Columns.Add("ProfileID", "ID");
            gridResults.Columns["ProfileID"].Visible = false;
        }

        /// <summary>
        /// Same order as the contact grid. The Type column gets the readable text from
        /// GetContactType.
        /// </summary>
        void InitializeIndividualGrid()
        {
            gridResults.Columns.Add("SortName", "Sort Name");
            gridResults.Columns.Add("IndividualName", "Name");
            gridResults.Columns.Add("IndividualAddress", "Address");
            gridResults.Columns.Add("IndividualCity", "City");
            gridResults.Columns.Add("IndividualState", "State");
            gridResults.Columns.Add("IndividualZip", "Zip Code");
            gridResults.Columns.Add("IndividualType", "Type");
            gridResults.Columns.Add("Status", "Status");
            gridResults.Columns.Add("ProfileID", "ID");
            gridResults.Columns["ProfileID"].Visible = false;
        }

        /// <summary>
        /// Eight columns in the order DoPolicySearch fills them. Both ID columns are hidden:
        /// PolicyID becomes the target's RefID, and ProfileID holds the policy's client profile so
        /// that row entry and the open button can read the owner the same way as for the other
        /// kinds.
        /// </summary>
        void InitializePolicyGrid()
        {
            gridResults.Columns.Add("ClientName", "Client Name");
            gridResults.Columns.Add("PolicyNumber", "Policy Number");
            gridResults.Columns.Add("LOB", "LOB");
            gridResults.Columns.Add("EffectiveDate", "Effective Date");
            gridResults.Columns.Add("ExpirationDate", "Expiration Date");
            gridResults.Columns.Add("Status", "Status");
            gridResults.Columns.Add("PolicyID", "ID");
            gridResults.Columns.Add("ProfileID", "ProfileID");
            gridResults.Columns["ProfileID"].Visible = false;
            gridResults.Columns["PolicyID"].Visible = false;
        }

        /// <summary>
        /// Stopping the timer first means a search started by Go does not run a second time when a
        /// pending tick fires. Old rows, tree nodes and the selected profile are cleared so nothing
        /// from the last search can be added.
        /// </summary>
        void DoSearch()
        {
            timerSearch.Stop();
            btnOK.Enabled = false;
            picWorking.Visible = true;
            gridResults.Rows.Clear();
            treeDetails.Nodes.Clear();
            theProfileID = 0;

            switch (cbSearchType.SelectedIndex)
            {
                case 0:
                    DoClientSearch();
                    break;

                case 1:
                    DoProspectSearch();
                    break;

                case 2:
                    DoContactSearch();
                    break;

                case 3:
                    DoIndividualSearch();
                    break;

                case 4:
                    DoPolicySearch();
                    break;

                default:
                    DoClientSearch();
                    break;
            }

            // Runs after the search because the layout depends on how many rows came back.
            AdjustScreenLayout();

            picWorking.Visible = false;
        }

        /// <summary>
        /// When the grid holds 100 or more rows, it moves down 20 px so the "first 100 results"
        /// label at y 50 is not covered. For clients and prospects the height also drops by 20
        /// (57+170 and 77+150 both end at 227), which keeps the grid above the details tree. The
        /// other kinds hide the tree, so they keep a 300 px height.
        /// </summary>
        void AdjustScreenLayout()
        {
            switch (cbSearchType.SelectedIndex)
            {
                case 0:
                    if (gridResults.Rows.Count >= 100)
                    {
                        gridResults.Location = new Point(13, 77);
                        gridResults.Size = new Size(543, 150);
                        lblFirst100.Visible = true;
                    }
                    else
                    {
                        gridResults.Location = new Point(13, 57);
                        gridResults.Size = new Size(543, 170);
                        lblFirst100.Visible = false;
                    }
                    break;
                case 1:
                    if (gridResults.Rows.Count >= 100)
                    {
                        gridResults.Location = new Point(13, 77);
                        gridResults.Size = new Size(543, 150);
                        lblFirst100.Visible = true;
                    }
                    else
                    {
                        gridResults.Location = new Point(13, 57);
                        gridResults.Size = new Size(543, 170);
                        lblFirst100.Visible = false;
                    }
                    break;
                default:
                    if (gridResults.Rows.Count >= 100)
                    {
                        gridResults.Location = new Point(13, 77);
                        gridResults.Size = new Size(543, 300);
                        lblFirst100.Visible = true;
                    }
                    else
                    {
                        gridResults.Location = new Point(13, 57);
                        gridResults.Size = new Size(543, 300);
                        lblFirst100.Visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Each result becomes one row whose values follow the column order from
        /// InitializeClientGrid, ending with the hidden ProfileID.
        /// </summary>
        void DoClientSearch()
        {
            PxeServices.Crm.ClientSearchResultList2 Clients = null;

            Clients = PluginAPI.SimpleSearchExtClient(theEntityId, textSearch.Text);
            foreach (PxeServices.Crm.ClientSearchResult2 Cli in Clients)
            {
                this.gridResults.Rows.Add(new object[] { Cli.SortName, Cli.ClientName, Cli.ClientId, Cli.Address, Cli.City, Cli.State, Cli.ZipCode, Cli.ClientType, Cli.Status, Cli.ProfileId });
            }
            // Processes pending window messages so the grid and the busy picture repaint before
            // DoSearch continues.
            Application.DoEvents();
        }

        void DoProspectSearch()
        {
            PxeServices.Crm.ProspectSearchResultList Prospects = null;

            Prospects = PluginAPI.SimpleSearchExtProspect(theEntityId, textSearch.Text);
            foreach (PxeServices.Crm.ProspectSearchResult Prsp in Prospects)
            {
                this.gridResults.Rows.Add(new object[] { Prsp.SortName, Prsp.ProspectName, Prsp.Address, Prsp.City, Prsp.State, Prsp.ZipCode, Prsp.ProspectType, Prsp.Status, Prsp.ProfileId });
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Contacts come back with possible repeats of the same ContactId under several categories.
        /// </summary>
        void DoContactSearch()
        {
            PxeServices.Crm.ContactSearchResultList2 Contacts = null;

            Contacts = PluginAPI.SimpleSearchExtContact(theEntityId, textSearch.Text);
            foreach (PxeServices.Crm.ContactSearchResult2 Contact in Contacts)
            {
                // For a ContactId that appears more than once, entries of category "Unknown" or
                // "Contact" are dropped and other categories are kept. Example: id 7 as "Contact"
                // and as "Client" gives only the "Client" row. If every copy is "Unknown" or
                // "Contact", the id shows no row at all. Count rescans the whole list for each
                // entry.
                if (Contact.ContactCategory == "Unknown" && Contacts.Count(x => x.ContactId == Contact.ContactId) > 1)
                    continue;

                if (Contact.ContactCategory == "Contact" && Contacts.Count(x => x.ContactId == Contact.ContactId) > 1)
                    continue;

                // Category goes into the Type column, and IsActive is turned into readable status
                // text.
                this.gridResults.Rows.Add(new object[] { Contact.SortName, Contact.ContactName, Contact.Address, Contact.City, Contact.State, Contact.ZipCode, Contact.ContactCategory, (Contact.IsActive ? "Active" : "Inactive"), Contact.ProfileId });
            }
            Application.DoEvents();
        }

        void DoIndividualSearch()
        {
            PxeServices.Crm.IndividualSearchResultList2 Individuals = null;

            Individuals = PluginAPI.SimpleSearchExtIndividual(theEntityId, textSearch.Text);
            // Keeps only the first result for each ProfileId, so an individual returned several
            // times gets one row, in the order the groups first appear.
            Individuals.GroupBy(I => I.ProfileId).Select(I => I.First()).ToList()
                .ForEach(Ind =>
                {
                    this.gridResults.Rows.Add(new object[] { Ind.SortName, Ind.IndividualName, Ind.Address, Ind.City, Ind.State, Ind.ZipCode, GetContactType(Ind.ContactType), (Ind.IsActive ? "Active" : "Inactive"), Ind.ProfileId });
                });
            Application.DoEvents();
        }

        void DoPolicySearch()
        {
            PxeServices.Insurance.PolicySearchResultList Policies = null;

            Policies = PluginAPI.SimpleSearchPolicy(theEntityId, textSearch.Text);
            // Keeps only the first result per PolicyID. The client's profile goes last, into the
            // hidden ProfileID column.
            Policies.GroupBy(P => P.PolicyID).Select(P => P.First()).ToList()
                .ForEach(Pol =>
                {
                    gridResults.Rows.Add(new object[] { Pol.ClientName, Pol.PolicyNo, Pol.LOBCd, Pol.EffDt, Pol.ExpDt, Pol.PolicyStatus, Pol.PolicyID, Pol.ClientProfileID });
                });
            Application.DoEvents();
        }

        /// <summary>
        /// Maps the code without regard to case: "CI" or "ci" gives "Client Individual", "KI" gives
        /// "Contact Individual", and any other code gives "Individual".
        /// </summary>
        string GetContactType(string contactType)
        {
            string ContactType = "Individual";

            switch (contactType.ToLower())
            {
                case "ci":
                    ContactType = "Client Individual";
                    break;
                case "ki":
                    ContactType = "Contact Individual";
                    break;
            }
            return ContactType;
        }

        /// <summary>
        /// Nothing happens without a current row. The cell values are unboxed as int, so the hidden
        /// ID columns must hold int values.
        /// </summary>
        private void buttonOpenInXE_Click(object sender, EventArgs e)
        {
            if (gridResults.CurrentRow == null)
                return;

            int profileID = (int)gridResults.CurrentRow.Cells["ProfileID"].Value;

            // Indices 0 to 3 pass the row's profile as both the record id and the profile. For
            // policies, the record id is the hidden PolicyID and the profile is the client's.
            if (cbSearchType.SelectedIndex <= 3)
            {
                xePlugin.OpenClientFromSearch(profileID, cbSearchType.SelectedIndex, profileID);
            }
            else
            {
                xePlugin.OpenClientFromSearch((int)gridResults.CurrentRow.Cells["PolicyID"].Value, cbSearchType.SelectedIndex, profileID);
            }
        }

        /// <summary>
        /// Picks a name from the target's owner type. Claim and ClaimSummary both give "CLAIM",
        /// Policy and PolicySummary give "POLICY", and any type not listed, such as Client, gives
        /// "C". Only the name is set here; the rest of theTarget was filled in when the selection
        /// was made.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = "";

            if (theTarget.RefIDType == (int)DocumentOwnerType.Claim || theTarget.RefIDType == (int)DocumentOwnerType.ClaimSummary)
                name = "CLAIM";
            else if (theTarget.RefIDType == (int)DocumentOwnerType.Policy || theTarget.RefIDType == (int)DocumentOwnerType.PolicySummary)
                name = "POLICY";
            else if (theTarget.RefIDType == (int)DocumentOwnerType.Contact)
                name = "CONTACT";
            else if (theTarget.RefIDType == (int)DocumentOwnerType.Individual)
                name = "INDIVIDUAL";
            else if (theTarget.RefIDType == (int)DocumentOwnerType.Prospect)
                name = "PROSPECT";
            else if (theTarget.RefIDType == (int)DocumentOwnerType.Submission)
                name = "SUBMISSION";
            else if (theTarget.RefIDType == (int)DocumentOwnerType.ProspectIndividual)
                name = "PROSPECTINDIVIDUAL";
            else
                name = "C";

            theTarget.Name = name;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Restarting the timer on each keystroke means the search runs once, 500 ms after typing
        /// pauses. Example: typing "abc" quickly gives one search with "abc", not three.
        /// </summary>
        private void textSearch_TextChanged(object sender, EventArgs e)
        {
            timerSearch.Stop();
            timerSearch.Start();
        }

        private void timerSearch_Tick(object sender, EventArgs e)
        {
            DoSearch();
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            DoSearch();
        }

        /// <summary>
        /// Switching kinds throws away results and the tree, then rebuilds the columns for the new
        /// kind. The open button is enabled by default and turned off only for prospects.
        /// </summary>
        private void cbSearchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            timerSearch.Stop();
            gridResults.Rows.Clear();
            treeDetails.Nodes.Clear();

            InitializeGrid();
            buttonOpenInXE.Enabled = true;

            // Only clients and prospects use the details tree; the other kinds hide it and give
            // the grid the freed height.
            if (cbSearchType.SelectedIndex == 0 || cbSearchType.SelectedIndex == 1)
            {
                gridResults.Height = 170;
                treeDetails.Visible = true;
            }
            else
            {
                gridResults.Height = 310;
                treeDetails.Visible = false;
            }

            switch (cbSearchType.SelectedIndex)
            {
                case 0:
                    buttonOpenInXE.Text = "Open Client Profile";
                    break;

                case 1:
                    buttonOpenInXE.Enabled = false;
                    break;

                case 2:
                    buttonOpenInXE.Text = "Open Contact Profile";
                    break;

                case 3:
                    buttonOpenInXE.Text = "Open Individual Profile";
                    break;

                case 4:
                    buttonOpenInXE.Text = "Open Client Profile of Policy";
                    break;
            }

            // If text is already present, the new kind is searched after the usual 500 ms delay,
            // without waiting for a keystroke.
            if (!String.IsNullOrEmpty(textSearch.Text.Trim()))
                timerSearch.Start();

            textSearch.Focus();
        }

        /// <summary>
        /// Entering a row reads its hidden ProfileID. For clients and prospects, the server summary
        /// is loaded into the tree and the user must then pick a node. For the other kinds, the
        /// target is built from the row and Add is enabled right away. A wait cursor is shown while
        /// the server is called.
        /// </summary>
        private void gridResults_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            using (CursorKeeper ck = new CursorKeeper(Cursors.WaitCursor))
            {
                int TheID = (int)gridResults.Rows[e.RowIndex].Cells["ProfileID"].Value;
                theProfileID = TheID;
                int type = cbSearchType.SelectedIndex;

                // Converts the combo index into the owner-type value stored in the target; 0
                // stands for an index outside 0 to 4.
                if (type == 0) type = (int)DocumentOwnerType.Client; //client
                else if (type == 1) type = (int)DocumentOwnerType.Prospect; //prospect
                else if (type == 2) type = (int)DocumentOwnerType.Contact; //contact
                else if (type == 3) type = (int)DocumentOwnerType.Individual; //individual
                else if (type == 4) type = (int)DocumentOwnerType.Policy; //policy
                else type = 0; // invalid type

                if (cbSearchType.SelectedIndex == 0 || cbSearchType.SelectedIndex == 1)
                {
                    if (cbSearchType.SelectedIndex == 1)
                    {
                        PxeServices.Crm.ProspectSummary ProspectSummary = PluginAPI.GetProspectSummaryWithTree(theEntityId, TheID);
                        AddProspectSummaryToTree(ProspectSummary);
                    }
                    else
                    {
                        PxeServices.Crm.ClientSummaryWithDocTree Summary = PluginAPI.GetClientSummaryWithDocTree(theEntityId, TheID);
                        AddSummaryToTree(Summary);
                    }
                }
                else
                {
                    // Contacts and individuals use the profile as both owner and reference. A
                    // policy keeps the client profile as owner and the hidden PolicyID as
                    // reference.
                    if (type != (int)DocumentOwnerType.Policy)
                    {
                        theTarget = new DocTarget { OwnerID = TheID, RefIDType = type, RefID = TheID };
                    }
                    else if (type == (int)DocumentOwnerType.Policy)
                    {
                        theTarget = new DocTarget { OwnerID = TheID, RefIDType = type, RefID = (int)gridResults.Rows[e.RowIndex].Cells["PolicyID"].Value };
                    }
                    btnOK.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Builds the client tree in a fixed order: root and individuals first, then policies and
        /// claims, and documents last. Documents find their owner node in allNodes, so every
        /// possible owner must be added before them. Dictionary.Add throws if a key repeats, so the
        /// client and its individuals need distinct profile ids.
        /// </summary>
        private void AddSummaryToTree(PxeServices.Crm.ClientSummaryWithDocTree Summary)
        {
            btnOK.Enabled = false;
            treeDetails.Nodes.Clear();
            // Add client name and key values
            string TheKey = string.Format("Pr:{0}", Summary.ProfileID);
            TreeNode NewClientNode = treeDetails.Nodes.Add(TheKey, Summary.Name);
            NewClientNode.Tag = TheKey;
            allNodes.Clear();
            this.allNodes.Add(TheKey, NewClientNode);

            // List the individuals
            if (Summary.Individuals.Count > 0)
            {
                TreeNode NewIndiv;
                TreeNode IndividualTree = NewClientNode.Nodes.Add("Individuals", "Individuals");
                IndividualTree.Expand();
                foreach (PxeServices.Crm.ClientSummaryBase.Individual Indiv in Summary.Individuals)
                {
                    TheKey = string.Format("Pr:{0}", Indiv.ProfileID);
                    NewIndiv = IndividualTree.Nodes.Add(TheKey, Indiv.Name);
                    NewIndiv.Tag = TheKey;
                    this.allNodes.Add(TheKey, NewIndiv);
                }
            }

            // List the policies
            AddPoliciesToTree(Summary, NewClientNode);

            // List the claims
            AddClaimsToTree(Summary, NewClientNode);

            AddDocsAndGroupsToTree(Summary, NewClientNode);

            // Expand all of the node so the data can be seen
            NewClientNode.ExpandAll();
            // After the expansion, Collapse the inactive nodes
            if (Summary.Policies.Count > 0)
            {
                // AddPoliciesToTree always creates an "Inactive" node when there are policies, so
                // the lookup finds one; collapsing it keeps closed policies out of view.
                NewClientNode.Nodes.Find("Inactive", true)[0].Collapse();
            }
            NewClientNode.EnsureVisible();
        }

        /// <summary>
        /// Same steps as AddSummaryToTree, but for prospects: there are no claims or document
        /// groups, and individuals use the "PInd" prefix, which GetObjectType maps to Client.
        /// </summary>
        private void AddProspectSummaryToTree(PxeServices.Crm.ProspectSummary Summary)
        {
            btnOK.Enabled = false;
            treeDetails.Nodes.Clear();
            // Add prospect name and key values
            string TheKey = string.Format("Pros:{0}", Summary.ProfileID);
            TreeNode NewProspectNode = treeDetails.Nodes.Add(TheKey, Summary.Name);
            NewProspectNode.Tag = TheKey;
            allNodes.Clear();
            this.allNodes.Add(TheKey, NewProspectNode);

            // List the individuals
            if (Summary.Individuals.Count > 0)
            {
                TreeNode NewIndiv;
                TreeNode IndividualTree = NewProspectNode.Nodes.Add("Individuals", "Individuals");
                IndividualTree.Expand();
                foreach (PxeServices.Crm.ProspectSummaryBase.Individual indiv in Summary.Individuals)
                {
                    TheKey = string.Format("PInd:{0}", indiv.ProfileID);
                    NewIndiv = IndividualTree.Nodes.Add(TheKey, indiv.Name);
                    NewIndiv.Tag = TheKey;
                    this.allNodes.Add(TheKey, NewIndiv);
                }
            }

            // List the submissions
            AddProspectSubmissionsToTree(Summary, NewProspectNode);

            // Expand all of the node so the data can be seen
            NewProspectNode.ExpandAll();
            // After the expansion, Collapse the inactive nodes
            if (Summary.Submissions.Count > 0)
            {
                // AddProspectSubmissionsToTree always adds an "Inactive" child when there are
                // submissions, so index 0 exists here.
                NewProspectNode.Nodes.Find("Inactive", true)[0].Collapse();
            }
            NewProspectNode.EnsureVisible();
        }

        /// <summary>
        /// Sorts submissions under "Active" (Future or Active status) or "Inactive" (the listed
        /// closed and quote statuses), keyed "Sub:{PolicyID}". A status outside both lists gets no
        /// node. The two group nodes have no Tag, so selecting them clears the target.
        /// </summary>
        private void AddProspectSubmissionsToTree(PxeServices.Crm.ProspectSummary Summary, TreeNode rootNode)
        {

            if (Summary.Submissions.Count > 0)
            {
                string TheKey;
                TreeNode NewSubmission = null;
                TreeNode ActiveNode = null;
                TreeNode InactiveNode = null;
                TreeNode SubmissionTree = rootNode.Nodes.Add("Submissions", "Submissions");
                SubmissionTree.Expand();
                ActiveNode = SubmissionTree.Nodes.Add("Active", "Active");
                InactiveNode = SubmissionTree.Nodes.Add("Inactive", "Inactive");
                foreach (PxeServices.Crm.ProspectSummaryBase.Submission submission in Summary.Submissions)
                {
                    switch (submission.Status)
                    {
                        case "Future":
                        case "Active":
                            TheKey = string.Format("Sub:{0}", submission.PolicyID);
                            NewSubmission = ActiveNode.Nodes.Add(TheKey, string.Format("{0} - {1} - {2}", submission.PolicyNo, submission.LOBCd, submission.EffDt));
                            NewSubmission.Tag = TheKey;
                            this.allNodes.Add(TheKey, NewSubmission);
                            break;
                        case "Archive":
                        case "Arccancel":
                        case "Cancelled":
                        case "Deleted":
                        case "Chg Quote":
                        case "Inactive":
                        case "Prospect":
                        case "New Quote":
                        case "Rew Quote":
                            TheKey = string.Format("Sub:{0}", submission.PolicyID);
                            NewSubmission = InactiveNode.Nodes.Add(TheKey, string.Format("{0} - {1} - {2}", submission.PolicyNo, submission.LOBCd, submission.EffDt));
                            NewSubmission.Tag = TheKey;
                            this.allNodes.Add(TheKey, NewSubmission);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Attaches document groups and their documents under the node that owns them. The first
        /// document of a group creates a "Document Group" node under its owner, which is found by
        /// the key built from DocTypeID and RefID. Later documents with the same group key are
        /// added to that existing node. Items with no group id (0 or less) are skipped.
        /// </summary>
        private void AddDocsAndGroupsToTree(PxeServices.Crm.ClientSummaryWithDocTree Summary, TreeNode rootNode)
        {
            if (Summary.DocTree.Count > 0)
            {
                string TheKey = "";
                string GrpKey;
                TreeNode GroupNode = null;
                TreeNode TheNode;
                foreach (PxeServices.Crm.ClientSummaryWithDocTree.DocTreeItem item in Summary.DocTree)
                {
                    TheNode = null;
                    if (item.TFGroupID > 0)
                    {
                        if (item.TFGroupName.Contains(":"))
                        {
                            // ':' separates the parts of the key, so colons in a group name are
                            // swapped for "~~~" to keep the key at exactly five parts.
                            // treeDetails_AfterSelect swaps them back.
                            item.TFGroupName = item.TFGroupName.Replace(":", "~~~");
                        }
                        // Example: group 12 named "Notes:A", doc type 'O', RefID 345 gives
                        // "Gr:12:Notes~~~A:O:345". Document nodes under it use this key plus
                        // ":{TFDocumentID}" as their node key, but carry the group key as their
                        // Tag.
                        GrpKey = string.Format("Gr:{0}:{1}:{2}:{3}", item.TFGroupID, item.TFGroupName, item.DocTypeID, item.RefID);
                        if (this.allNodes.ContainsKey(GrpKey))
                        {
                            GroupNode = this.allNodes[GrpKey];
                            TheNode = GroupNode.Nodes.Add(string.Format("{0}:{1}", GrpKey, item.TFDocumentID), string.Format("{0} - {1}", item.Filename, item.Description));
                            TheNode.Tag = GrpKey;
                            continue;
                        }
                        // Turns the doc type letter into the owner's tree prefix: 'O' is the
                        // client profile, 'P' is a policy and 'L' is a claim.
                        switch (item.DocTypeID)
                        {
                            case 'O': //client
                                TheKey = string.Format("Pr:{0}", item.RefID);
                                break;

                            case 'P':
                                TheKey = string.Format("Po:{0}", item.RefID);
                                break;

                            case 'L':
                                TheKey = string.Format("Cl:{0}", item.RefID);
                                break;
                        }
                        // A group whose owner is not in the tree is skipped, so it gets no node
                        // and its later documents are skipped too.
                        if (string.IsNullOrEmpty(TheKey) || !this.allNodes.ContainsKey(TheKey))
                            continue;

                        TheNode = this.allNodes[TheKey];
                        if (TheNode != null)
                        {
                            TheNode = TheNode.Nodes.Add(GrpKey, string.Format("Document Group - {0}", item.TFGroupName));
                            TheNode.Tag = GrpKey;
                            this.allNodes.Add(GrpKey, TheNode);
                            TheNode = TheNode.Nodes.Add(string.Format("{0}:{1}", GrpKey, item.TFDocumentID), string.Format("{0} - {1}", item.Filename, item.Description));
                            TheNode.Tag = GrpKey;
                            
                        }
                        else
                        {
                            ErrorDialog ErrDlg = new ErrorDialog("A Document group was found without an owner.",
                                                                 string.Format("TFGroupName: {0}\nTFDocumentID: {1}",item.TFGroupName,item.TFDocumentID));
                            ErrDlg.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one node per claim, keyed "Cl:{ClaimID}" so document groups of type 'L' can find
        /// it. Each node is colored by the first letter of its status: C red, O black, S dark
        /// green, and any other letter keeps the default color. Status must contain at least one
        /// character.
        /// </summary>
        private void AddClaimsToTree(PxeServices.Crm.ClientSummaryBase Summary, TreeNode rootNode)
        {
            if (Summary.Claims.Count > 0)
            {
                string TheKey;
                TreeNode NewClaim = null;
                TreeNode ClaimTree = rootNode.Nodes.Add("Claims", "Claims");
                ClaimTree.Expand();
                foreach (PxeServices.Crm.ClientSummaryBase.Claim Claim in Summary.Claims)
                {
                    TheKey = string.Format("Cl:{0}", Claim.ClaimID);
                    NewClaim = ClaimTree.Nodes.Add(TheKey, string.Format("{0} - {1} - {2}", Claim.ClaimNo, Claim.LossDt, Claim.PolicyNo));
                    NewClaim.Tag = TheKey;
                    this.allNodes.Add(TheKey, NewClaim);
                    switch (Claim.Status[0])
                    {
                        case 'C':
                            NewClaim.ForeColor = Color.Red;
                            break;
                        case 'O':
                            NewClaim.ForeColor = Color.Black;
                            break;
                        case 'S':
                            NewClaim.ForeColor = Color.DarkGreen;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same Active/Inactive split as submissions, with keys "Po:{PolicyID}" that 'P' document
        /// groups look up. A policy whose status is not in either list gets no node, so its groups
        /// are skipped too.
        /// </summary>
        private void AddPoliciesToTree(PxeServices.Crm.ClientSummaryBase Summary, TreeNode rootNode)
        {
            if (Summary.Policies.Count > 0)
            {
                string TheKey;
                TreeNode NewPolicy = null;
                TreeNode ActiveNode = null;
                TreeNode InactiveNode = null;
                TreeNode PolicyTree = rootNode.Nodes.Add("Policies", "Policies");
                PolicyTree.Expand();
                ActiveNode = PolicyTree.Nodes.Add("Active", "Active");
                InactiveNode = PolicyTree.Nodes.Add("Inactive", "Inactive");
                foreach (PxeServices.Crm.ClientSummaryBase.Policy Policy in Summary.Policies)
                {
                    switch (Policy.Status)
                    {
                        case "Future":
                        case "Active":
                            TheKey = string.Format("Po:{0}", Policy.PolicyID);
                            NewPolicy = ActiveNode.Nodes.Add(TheKey, string.Format("{0} - {1} - {2}", Policy.PolicyNo, Policy.LOBCd, Policy.EffDt));
                            NewPolicy.Tag = TheKey;
                            this.allNodes.Add(TheKey, NewPolicy);
                            break;
                        case "Archive":
                        case "Arccancel":
                        case "Cancelled":
                        case "Deleted":
                        case "Chg Quote":
                        case "Inactive":
                        case "Prospect":
                        case "New Quote":
                        case "Rew Quote":
                            TheKey = string.Format("Po:{0}", Policy.PolicyID);
                            NewPolicy = InactiveNode.Nodes.Add(TheKey, string.Format("{0} - {1} - {2}", Policy.PolicyNo, Policy.LOBCd, Policy.EffDt));
                            NewPolicy.Tag = TheKey;
                            this.allNodes.Add(TheKey, NewPolicy);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts both tree prefixes ("Po", "Pr", "Cl", ...) and the single doc-type letters found
        /// in group keys ("P", "O", "L"). Prospect individuals and any unknown text count as
        /// Client.
        /// </summary>
        private int GetObjectType(string sType)
        {
            switch (sType)
            {
                case POLICY_IND:
                case "P":
                    return (int)DocumentOwnerType.PolicySummary;
                case PROFILE_IND:
                case "O":
                    return (int)DocumentOwnerType.Client;
                case CLAIM_IND:
                case "L":
                    return (int)DocumentOwnerType.ClaimSummary;
                case PROSPECT_IND:
                    return (int)DocumentOwnerType.Prospect;
                case SUBMISSION_IND:
                    return (int)DocumentOwnerType.Submission;
                case PROSPECTINDIVIDUAL_IND:
                    return (int)DocumentOwnerType.Client;
                default:
                    return (int)DocumentOwnerType.Client;
            }
        }

        /// <summary>
        /// Nodes that carry a Tag become the target; structural nodes such as "Policies" or
        /// "Active" have no Tag. A two-part tag like "Po:88" gives RefIDType PolicySummary and
        /// RefID 88. A group tag like "Gr:12:Notes~~~A:O:345" gives GroupID 12, GroupName
        /// "Notes:A", RefIDType Client and RefID 345.
        /// </summary>
        private void treeDetails_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string GroupKey = (string)e.Node.Tag;
            if (GroupKey != null)
            {
                // The owner is always the profile in the current grid row, even when the chosen
                // node belongs to one of that client's individuals.
                int ClientID = (int)gridResults.CurrentRow.Cells["ProfileID"].Value;
                theProfileID = ClientID;
                theTarget = new DocTarget();
                string[] keys = GroupKey.Split(':');
                if (keys.Length == 2)
                {
                    theTarget.OwnerID = ClientID;
                    theTarget.RefIDType = GetObjectType(keys[0]);
                    theTarget.RefID = Convert.ToInt32(keys[1]);
                }
                else
                {
                    // Any tag with a part count other than two is treated as a five-part group
                    // key, reading parts 1 to 4.
                    theTarget.GroupID = Convert.ToInt32(keys[1]);
                    theTarget.GroupName = keys[2];
                    if (theTarget.GroupName.Contains("~~~"))
                    {
                        theTarget.GroupName = theTarget.GroupName.Replace("~~~", ":");
                    }
                    theTarget.RefIDType = GetObjectType(keys[3]);
                    theTarget.RefID = Convert.ToInt32(keys[4]);
                    theTarget.OwnerID = ClientID;
                }
                btnOK.Enabled = true;
            }
            else
            {
                // With no target, Add is disabled so btnOK_Click cannot run against a null target.
                theTarget = null;
                btnOK.Enabled = false;
            }
        }

        #endregion Public Methods
    }
}
