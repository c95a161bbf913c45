using Word = Microsoft.Office.Interop.Word;

namespace TorveRio.WordPlugin
{
    public partial class TorveRioRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TorveRioRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TorveRioTab = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.btnCreateTemplate = this.Factory.CreateRibbonButton();
            this.btnSaveToXE = this.Factory.CreateRibbonButton();
            this.btnSaveTemplate = this.Factory.CreateRibbonButton();
            this.btnFieldTags = this.Factory.CreateRibbonButton();
            this.btnSimpleSave = this.Factory.CreateRibbonButton();
            this.TorveRioTab.SuspendLayout();
            this.group1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TorveRioTab
            // 
            this.TorveRioTab.Groups.Add(this.group1);
            this.TorveRioTab.Label = "TorveRio";
            this.TorveRioTab.Name = "TorveRioTab";
            // 
            // group1
            // 
            this.group1.Items.Add(this.btnCreateTemplate);
            this.group1.Items.Add(this.btnSaveToXE);
            this.group1.Items.Add(this.btnSaveTemplate);
            this.group1.Items.Add(this.btnFieldTags);
            this.group1.Items.Add(this.btnSimpleSave);
            this.group1.Label = "Options";
            this.group1.Name = "group1";
            // 
            // btnCreateTemplate
            // 
            this.btnCreateTemplate.Label = "Create Template";
            this.btnCreateTemplate.Name = "btnCreateTemplate";
            this.btnCreateTemplate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCreateTemplate_Click);
            // 
            // btnSaveToXE
            // 
            this.btnSaveToXE.Label = "Save To TorveRio";
            this.btnSaveToXE.Name = "btnSaveToXE";
            this.btnSaveToXE.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSaveToXE_Click);
            // 
            // btnSaveTemplate
            // 
            this.btnSaveTemplate.Label = "Save As New Template";
            this.btnSaveTemplate.Name = "btnSaveTemplate";
            this.btnSaveTemplate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSaveTemplate_Click);
            // 
            // btnFieldTags
            // 
            this.btnFieldTags.Label = "Field Tags";
            this.btnFieldTags.Name = "btnFieldTags";
            this.btnFieldTags.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnFieldTags_Click);
            // 
            // btnSimpleSave
            // 
            this.btnSimpleSave.Label = "Save Template";
            this.btnSimpleSave.Name = "btnSimpleSave";
            this.btnSimpleSave.Visible = false;
            this.btnSimpleSave.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSimpleSave_Click);
            // 
            // TorveRioRibbon
            // 
            this.Name = "TorveRioRibbon";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.TorveRioTab);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.TorveRioRibbon_Load);
            this.TorveRioTab.ResumeLayout(false);
            this.TorveRioTab.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        

        private void TorveRioRibbon_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {
            e.RibbonUI.ActivateTab("TorveRioTab");
        }

        private void btnFieldTags_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Globals.ThisAddIn.ShowFieldTagsPane(Globals.ThisAddIn.Application.ActiveDocument);
        }

        private void btnCreateTemplate_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            bool hasPermissions = Globals.ThisAddIn.LEPermissionCheck(PXEIPluginServices.PXEIPluginLibrary.LETemplatePermissions.Add);
            if (hasPermissions)
            {
                Word.Document doc = Globals.ThisAddIn.Application.Documents.Add();
                doc.Activate();
                doc.ActiveWindow.Caption = "TorveRio Letter Template";
                Globals.Ribbons.TorveRioRibbon.RibbonUI.ActivateTab("TorveRioTab");
                Globals.ThisAddIn.ShowFieldTagsPane(doc, true);
                Globals.ThisAddIn.SetPropertyValue("IsTorveRioTemplate", Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, true);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("You do not have permission to add templates though Letter Editor.", "Invalid Permissions", System.Windows.Forms.MessageBoxButtons.OK);
            }

        }

        private void btnSaveToXE_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            bool hasPermissions = Globals.ThisAddIn.LEPermissionCheck(PXEIPluginServices.PXEIPluginLibrary.LETemplatePermissions.Add);
            if (hasPermissions)
            {
                Word.Find findObject = Globals.ThisAddIn.Application.ActiveDocument.Content.Find;
                object tagStart = "<<";
                object matchCase = false;
                object missingobj = System.Type.Missing;

                if (findObject.Execute(ref tagStart, ref matchCase, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj, ref missingobj))
                {
                    var result = System.Windows.Forms.MessageBox.Show("This looks like a TorveRio Template! Do you want to save it as a template? Click 'Yes' to save as a template or 'No' to save as a document to TorveRio", "Save As TorveRio Letter Template?", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        SaveTemplate(true);
                    }
                    else if (result == System.Windows.Forms.DialogResult.No)
                    {
                        int owner = Globals.ThisAddIn.GetDocumentOwner();
                        if (owner == 0)
                        {
                            Globals.ThisAddIn.SaveXEDocument();
                        }
                        else
                        {
                            Globals.ThisAddIn.SaveXEDocumentToNewUser();
                        }
                    }
                }
                else
                {
                    int owner = Globals.ThisAddIn.GetDocumentOwner();
                    if(owner == 0)
                    {
                        Globals.ThisAddIn.SaveXEDocument();
                    }
                    else
                    {
                        Globals.ThisAddIn.SaveXEDocumentToNewUser();
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("You do not have permission to add documents though Letter Editor.", "Invalid Permissions", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void btnSaveTemplate_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            bool hasPermissions = Globals.ThisAddIn.LEPermissionCheck(PXEIPluginServices.PXEIPluginLibrary.LETemplatePermissions.Add);
            if (hasPermissions)
            {
                SaveTemplate(true);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("You do not have permission to add templates though Letter Editor.", "Invalid Permissions", System.Windows.Forms.MessageBoxButtons.OK);
            }
           
        }

        private void SaveTemplate(bool saveAsNew)
        {
            try
            {
                if (saveAsNew)
                {
                    Globals.ThisAddIn.SaveXELetterTemplate();
                }
                else
                {
                    Globals.ThisAddIn.SimpleSaveXELetterTemplate();
                }

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("This document cannot be saved as letter template. Reason: " + ex.Message);
            }
        }

        private void btnSimpleSave_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            bool hasPermissions = Globals.ThisAddIn.LEPermissionCheck(PXEIPluginServices.PXEIPluginLibrary.LETemplatePermissions.Edit);
            if (hasPermissions)
            {
                SaveTemplate(false);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("You do not have permission to edit templates though Letter Editor.", "Invalid Permissions", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
    }

    partial class ThisRibbonCollection
    {
        internal TorveRioRibbon TorveRioRibbon
        {
            get { return this.GetRibbon<TorveRioRibbon>(); }
        }
    }
}
