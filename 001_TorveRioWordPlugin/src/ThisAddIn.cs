/*
 * Links Word to a document server: startup signs the user in through a login form seeded with a
 * value kept encrypted in the user's registry, then document events test custom document
 * properties that mark the active document as a stored document or a letter template. Templates
 * get a caption, ribbon tab and field-tags pane; stored documents get their <<tag>> placeholders
 * filled through a dialog. Save paths write the document to TEMP, upload its bytes through
 * PluginAPI, register it against a chosen target and keep the returned id as a property.
 * PluginAPI, entity, fileExtension and printDate carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Word;
using TorveRio.WordPlugin.Classes;
using PXEPluginClient;

using PxeServices.PxeSystem;
using PxeServices.Documents;
using PxeServices.Crm;
using Microsoft.Win32;



namespace TorveRio.WordPlugin
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Keys into the active document's CustomDocumentProperties. For the two flag properties
        /// only presence matters: IsTorveRioDoc and IsTorveRioTemplate accept any value, so a flag
        /// stored as false still counts. GetPropertyValue matches these names ignoring case, while
        /// SetPropertyValue matches them exactly.
        /// </summary>
        public const string TORVERIO_PROPERTY_ISTORVERIO = "IsTorveRio";
        public const string TORVERIO_PROPERTY_ISTORVERIOTEMPLATE = "IsTorveRioTemplate";
        public const string TORVERIO_PROPERTY_OWNERID = "PXE_OWNERID";
        public const string TORVERIO_PROPERTY_DOCTYPE = "PXE_DOCTYPE";
        public const string TORVERIO_PROPERTY_TEMPLATENAME = "PXE_TEMPLATENAME";
        public const string TORVERIO_PROPERTY_TEMPLATECATEGORY = "PXE_TEMPLATECATEGORY";
        /// <summary>
        /// Holds, as a string, the id that AddToTFile gets back from the server; BeforePrint and
        /// the save paths convert it with Convert.ToInt32 to send print dates for that record.
        /// </summary>
        public const string TORVERIO_PROPERTY_DOCID = "PXE_DOCID";

        /// <summary>
        /// Bytes per upload call in UploadDocument (256 KiB). A file of at most this size goes in
        /// one call with counter 0; a 600,000-byte file goes as 262,144 + 262,144 + 75,712 bytes
        /// with counters 0, 1 and 2.
        /// </summary>
        private const int CHUNK_SIZE = 262144;
        static ThisAddIn gAddin;

        /// <summary>
        /// Server client taken from the login form in ThisAddIn_Startup once a login succeeds;
        /// every server call in this class goes through it, so it stays null while no login has
        /// completed.
        /// </summary>
        private PXEPluginAPI PluginAPI;
        /// <summary>
        /// Branch number read by GetEntity from the LastBranch entry of the install's config file.
        /// When that read fails the previous value stays, which is 0 before any successful read; it
        /// is passed to dialogs, searches and uploads.
        /// </summary>
        public int entity;
        /// <summary>
        /// File name last chosen in a save dialog; SaveXEDocumentToNewUser and AddDocumentToSystem
        /// overwrite it.
        /// </summary>
        public string firstFileName;
        /// <summary>
        /// Extension with its leading dot, such as ".docx" or ".let". Template handlers take it
        /// from the active document's full name, GetSafeFilenameForMessage appends it to file names
        /// and sets ".docx" when blank, SaveNewTemplate keeps ".let" and otherwise sets ".docx",
        /// and SimpleSaveXELetterTemplate sets ".docx".
        /// </summary>
        public string fileExtension;
        /// <summary>
        /// Null until Application_BeforePrint stores the print time; the two save-and-upload paths
        /// then send it to the server for the newly registered document.
        /// </summary>
        public DateTime? printDate;
        /// <summary>
        /// Starts false; Application_WindowActivate sets it on the first window activation, so its
        /// document handling runs once per session rather than on each switch between windows.
        /// </summary>
        public bool enableEditing;

        /// <summary>
        /// Win32 INI reader used by GetEntity; it copies the value of a key in a section into the
        /// buffer and returns the number of characters copied, not counting the terminating null.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);

        public static ThisAddIn GetAddin()
        {
            return gAddin;
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // Null when nothing is stored or the stored value cannot be decrypted; the login form
            // is given whatever comes back.
            string encryptedString = GetProtectedData();
            LoginForm loginForm = new LoginForm(encryptedString);

            // The dialog is shown only when the form reports no logon. Both branches then run the
            // same steps: keep the form's server client, finish the login, then treat the active
            // document as a stored document or as a template.
            if (loginForm.IsLoggedon)
            {
                this.PluginAPI = loginForm.pxepluginAPI;

                LoginComplete(loginForm.GetUserInfo());

                Word.Application app = this.Application;

                // The document flag is tested before the template flag here, while the document
                // event handlers below test the template flag first, so a document carrying both
                // flags is handled differently at startup and on open.
                if (IsTorveRioDoc())
                {

                    FindAndReplaceInputTags();

                }
                else if (IsTorveRioTemplate())
                {
                    string docname = app.Documents.Application.ActiveDocument.FullName;
                    // Taken from the full name, e.g. "C:\Letters\Welcome.let" gives ".let", which
                    // SaveNewTemplate later uses to keep RTF format; a name without an extension
                    // gives an empty string.
                    fileExtension = System.IO.Path.GetExtension(docname);

                    Globals.Ribbons.TorveRioRibbon.RibbonUI.ActivateTab("TorveRioTab");

                    Globals.Ribbons.TorveRioRibbon.btnSimpleSave.Visible = true; //we only need this on, when it's a torveRio template doc..

                    // This overload adds a pane only when no pane exists yet; otherwise it just
                    // shows the hidden ones.
                    this.ShowFieldTagsPane(Globals.ThisAddIn.Application.ActiveDocument);
                }
            }
            else //if they lose access, we need them to know..
            {
                // Shown modally; only an OK result counts as a login.
                if (loginForm.ShowDialog() == DialogResult.OK)
                {
                    this.PluginAPI = loginForm.pxepluginAPI;

                    LoginComplete(loginForm.GetUserInfo());

                    Word.Application app = this.Application;

                    if (IsTorveRioDoc())
                    {

                        FindAndReplaceInputTags();

                    }
                    else if (IsTorveRioTemplate())
                    {
                        string docname = app.Documents.Application.ActiveDocument.FullName;
                        fileExtension = System.IO.Path.GetExtension(docname);

                        Globals.Ribbons.TorveRioRibbon.RibbonUI.ActivateTab("TorveRioTab");

                        Globals.Ribbons.TorveRioRibbon.btnSimpleSave.Visible = true; //we only need this on, when it's a torveRio template doc..

                        this.ShowFieldTagsPane(Globals.ThisAddIn.Application.ActiveDocument);
                    }
                }
                else
                {
                    // Without a login the tab is hidden and PluginAPI stays null, so the
                    // server-backed commands are out of reach for this session.
                    Globals.Ribbons.TorveRioRibbon.TorveRioTab.Visible = false;
                }

            }

        }

        /// <summary>
        /// Raised by Word when the active document changes or one is opened or created; it prunes
        /// task panes left without a window.
        /// </summary>
        private void Application_DocumentChange()
        {
            RemoveOrphanedTaskPanes();
        }

        private void ThisAddIn_DocumentOpen(Word.Document Doc)
        {
            // Refreshes entity before any server work. The template flag is tested first, and both
            // flag tests and the caption's name read use Application.ActiveDocument rather than
            // Doc.
            GetEntity();

            if (IsTorveRioTemplate())
            {
                Word.Window actWindow = Doc.ActiveWindow;
                // The caption is a fixed prefix plus the TEMPLATENAME property, e.g. a template
                // named "Welcome" ends in "- Welcome"; when the property is absent the ?? supplies
                // "~ Unnamed ~".
                actWindow.Caption = "Partne XE Letter Template - " + (GetPropertyValue(TORVERIO_PROPERTY_TEMPLATENAME) ?? "~ Unnamed ~");

                Word.Application app = this.Application;
                string docname = app.Documents.Application.ActiveDocument.FullName;
                fileExtension = System.IO.Path.GetExtension(docname);

                Globals.Ribbons.TorveRioRibbon.RibbonUI.ActivateTab("TorveRioTab");

                Globals.Ribbons.TorveRioRibbon.btnSimpleSave.Visible = true; //we only need this on, when it's a torveRio template doc..

                this.ShowFieldTagsPane(Globals.ThisAddIn.Application.ActiveDocument);

            }
            else if (IsTorveRioDoc())
            {
                FindAndReplaceInputTags();
            }
        }

        /// <summary>
        /// Acts only for stored documents with unsaved changes; for any other document Word's own
        /// close handling runs untouched.
        /// </summary>
        private void Application_DocumentBeforeClose(Word.Document Doc, ref bool Cancel)
        {
            if (!IsTorveRioDoc())
            {
                // DO NOTHING
            }
            else if (IsTorveRioDoc() && !Doc.Saved)
            {
                // Yes saves to the server and quits Word, Cancel keeps the document open, No
                // closes without saving. Every answer but Cancel, Yes included, ends by marking
                // the document saved, so Word raises no save prompt of its own.
                DialogResult result = MessageBox.Show("This document is from TorveRio and you have made changes that have not been saved. Would you like to save your changes back to TorveRio?", "TorveRio", MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Yes)
                {
                    // Cancelling this close first keeps the document open while SaveXEDocument
                    // shows its dialogs and saves; Word is then quit as a whole, with its default
                    // save handling for any other open documents.
                    Cancel = true;

                    SaveXEDocument();

                    Word.Application app = this.Application;

                    app.Quit(System.Type.Missing, System.Type.Missing, System.Type.Missing);
                }

                if (result == DialogResult.Cancel)
                {
                    Cancel = true;
                }
                else
                {
                    Doc.Saved = true;
                }
            }

        }


        /// <summary>
        /// Same steps as ThisAddIn_DocumentOpen: refresh entity, then set up a template or fill a
        /// stored document's input tags.
        /// </summary>
        private void Application_DocumentOpen(Word.Document Doc)
        {
            GetEntity();

            if (IsTorveRioTemplate())
            {
                Word.Window actWindow = Doc.ActiveWindow;
                actWindow.Caption = "Partne XE Letter Template - " + (GetPropertyValue(TORVERIO_PROPERTY_TEMPLATENAME) ?? "~ Unnamed ~");

                Word.Application app = this.Application;
                string docname = app.Documents.Application.ActiveDocument.FullName;
                fileExtension = System.IO.Path.GetExtension(docname);

                Globals.Ribbons.TorveRioRibbon.RibbonUI.ActivateTab("TorveRioTab");

                Globals.Ribbons.TorveRioRibbon.btnSimpleSave.Visible = true; //we only need this on, when it's a torveRio template doc..

                this.ShowFieldTagsPane(Globals.ThisAddIn.Application.ActiveDocument);

            }
            else if (IsTorveRioDoc())
            {
                FindAndReplaceInputTags();
            }
        }

        /// <summary>
        /// Same template and document handling as the open handlers, without the GetEntity call
        /// first; FindAndReplaceInputTags refreshes entity itself.
        /// </summary>
        private void Application_NewDocument(Word.Document Doc)
        {
            if (IsTorveRioTemplate())
            {
                Word.Window actWindow = Doc.ActiveWindow;
                actWindow.Caption = "Partne XE Letter Template - " + (GetPropertyValue(TORVERIO_PROPERTY_TEMPLATENAME) ?? "~ Unnamed ~");

                Word.Application app = this.Application;
                string docname = app.Documents.Application.ActiveDocument.FullName;
                fileExtension = System.IO.Path.GetExtension(docname);

                Globals.Ribbons.TorveRioRibbon.RibbonUI.ActivateTab("TorveRioTab");

                Globals.Ribbons.TorveRioRibbon.btnSimpleSave.Visible = true; //we only need this on, when it's a torveRio template doc..

                this.ShowFieldTagsPane(Globals.ThisAddIn.Application.ActiveDocument);

            }
            else if (IsTorveRioDoc())
            {
                FindAndReplaceInputTags();
            }
        }

        private void Application_DocumentBeforeSave(Word.Document Doc, ref bool SaveAsUI, ref bool Cancel)
        {
            if (SaveAsUI)
            {

            }
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        private void Application_WindowActivate(Word.Document Doc, Word.Window wind)
        {

            // Runs the document handling for the first activated window only; later activations
            // skip it.
            if (!enableEditing)
            {
                enableEditing = true;

                if (IsTorveRioTemplate())
                {
                    Word.Window actWindow = Doc.ActiveWindow;
                    actWindow.Caption = "Partne XE Letter Template - " + (GetPropertyValue(TORVERIO_PROPERTY_TEMPLATENAME) ?? "~ Unnamed ~");

                    Word.Application app = this.Application;
                    string docname = app.Documents.Application.ActiveDocument.FullName;
                    fileExtension = System.IO.Path.GetExtension(docname);

                    Globals.Ribbons.TorveRioRibbon.RibbonUI.ActivateTab("TorveRioTab");

                    Globals.Ribbons.TorveRioRibbon.btnSimpleSave.Visible = true;

                    this.ShowFieldTagsPane(Globals.ThisAddIn.Application.ActiveDocument);

                }
                else if (IsTorveRioDoc())
                {
                    FindAndReplaceInputTags();
                }
            }
        }

        /// <summary>
        /// For a stored document with a DOCID, records the print time and sends it at once, e.g.
        /// DOCID "4521" leads to UpdateDocPrintDate(4521, now). Otherwise only the time is kept,
        /// for a later save to send.
        /// </summary>
        private void Application_BeforePrint(Word.Document doc, ref bool Cancel)
        {
            try
            {
                if (IsTorveRioDoc() && !string.IsNullOrEmpty(GetPropertyValue(TORVERIO_PROPERTY_DOCID)))
                {
                    int docID = Convert.ToInt32(GetPropertyValue(TORVERIO_PROPERTY_DOCID));

                    this.printDate = DateTime.Now;

                    PluginAPI.UpdateDocPrintDate(docID, Convert.ToDateTime(this.printDate));
                }
                else
                {
                    this.printDate = DateTime.Now;
                }
            }
            catch
            {
                // Any failure, such as a non-numeric DOCID or a failed server call, cancels the
                // print.
                Cancel = true;
            }

        }

        public int Entity()
        {
            string currentUsr;
            PxeServices.PxeSystem.Entity currentEntity = new Entity();

            currentUsr = PluginAPI.UserName.Split('\\')[1];
            currentEntity = PluginAPI.GetUserCurrentEntity(currentUsr);

            return currentEntity.ID;
        }


        /// <summary>
        /// With no panes yet, adds a field-tags pane 300 wide to the document's window. Otherwise
        /// it adds none and only makes every hidden pane visible, so a second template window gets
        /// no pane of its own from this overload.
        /// </summary>
        public void ShowFieldTagsPane(Word.Document doc)
        {

            if (CustomTaskPanes.Count == 0)
            {
                CustomTaskPane pTaskPane = this.CustomTaskPanes.Add(new FieldTagsPane(PluginAPI), "TorveRio Field Tags", doc.ActiveWindow);
                pTaskPane.Width = 300;
                pTaskPane.Visible = true;
            }
            else
            {
                foreach (CustomTaskPane pTaskPane in CustomTaskPanes)
                {
                    if (!pTaskPane.Visible)
                    {
                        pTaskPane.Visible = true;
                    }
                }
            }

        }

        /// <summary>
        /// Adds a pane whenever newTemplate is true, whatever panes exist already; false does
        /// nothing.
        /// </summary>
        public void ShowFieldTagsPane(Word.Document doc, bool newTemplate)
        {
            if (newTemplate)
            {
                CustomTaskPane pTaskPane = this.CustomTaskPanes.Add(new FieldTagsPane(PluginAPI), "TorveRio Field Tags", doc.ActiveWindow);
                pTaskPane.Width = 300;
                pTaskPane.Visible = true;
            }
        }


        /// <summary>
        /// Asks the server for the letter input tags, keeps the ones present in the document, and
        /// only then shows the dialog. On OK its replacementValues are matched to foundInputTags by
        /// position; with no tags found no dialog appears.
        /// </summary>
        private void FindAndReplaceInputTags()
        {
            this.GetEntity();
            List<LEInputTag> foundInputTags = gatherInputTags();

            if (foundInputTags.Count != 0)
            {
                ReplaceInputTag replaceInputTagForm = new ReplaceInputTag(PluginAPI, this.entity, foundInputTags);

                if (replaceInputTagForm.ShowDialog() == DialogResult.OK)
                {
                    List<string> replacementValues = replaceInputTagForm.replacementValues;
                    ReplaceTags(foundInputTags, replacementValues);
                }
            }
        }


        /// <summary>
        /// Lets the user pick a target record and file name, marks the document as stored for that
        /// target, then saves a TEMP copy, uploads it, registers it and sends any recorded print
        /// time.
        /// </summary>
        public void SaveXEDocumentToNewUser()
        {
            this.GetEntity();

            SaveToNewClient saveToNewClient = new SaveToNewClient(PluginAPI, this.entity);
            saveToNewClient.ShowDialog();

            DocTarget theNewTarget = saveToNewClient.theNewTarget; //get the DocTarget here
            string theNewFilename = saveToNewClient.FileName;
            // Set before the null check, so it is overwritten even when no target comes back.
            firstFileName = theNewFilename;

            if (theNewTarget == null)
            {
                return;
            }

            // Removing the template flag turns a template into a stored document, so the two flags
            // do not both stay set through this path.
            if (IsTorveRioTemplate())
            {
                dynamic custProps = Application.ActiveDocument.CustomDocumentProperties;
                custProps[TORVERIO_PROPERTY_ISTORVERIOTEMPLATE].Delete();
            }
            SetPropertyValue(TORVERIO_PROPERTY_ISTORVERIO, Office.MsoDocProperties.msoPropertyTypeBoolean, true);
            SetPropertyValue(TORVERIO_PROPERTY_DOCTYPE, Office.MsoDocProperties.msoPropertyTypeString, theNewTarget.Name);

            // Name holds the target's class letter. For "C" the OwnerID is stored, for any other
            // letter the RefID; e.g. Name "P" with RefID 88 stores 88.
            if (theNewTarget.Name.ToString() != "C") //if it's a client, its info will be in different place in the DB
            {

                SetPropertyValue(TORVERIO_PROPERTY_OWNERID, Office.MsoDocProperties.msoPropertyTypeNumber, theNewTarget.RefID);
            }
            else //if it's a client, then OwnerID has all the info           
            {
                SetPropertyValue(TORVERIO_PROPERTY_OWNERID, Office.MsoDocProperties.msoPropertyTypeNumber, theNewTarget.OwnerID);
            }


            // Example: FileName "Offer letter.doc" with fileExtension ".docx" gives "<TEMP>\Offer
            // letter.docx".
            string sanFilname = GetSafeFilenameForMessage(theNewFilename);
            string docPath = GetEnvTempDir() + sanFilname; //GetEnvTempDir() adds the trailing backslash

            try
            {
                Word.Document wordDoc = Application.ActiveDocument;
                wordDoc.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SaveXEDocumentToNewUser_1 process: " + e.Message, "Error", MessageBoxButtons.OK);
            }

            try
            {
                // A second save under a GUID name points Word's document at that file, freeing
                // docPath so UploadDocument can open and delete it. The GUID string has no dot, so
                // fileExtension is simply appended.
                string sanFilname2 = GetSafeFilenameForMessage(Guid.NewGuid().ToString());
                string docPath2 = GetEnvTempDir() + sanFilname2; //GetEnvTempDir() adds the trailing backslash
                Word.Document wordDoc = Application.ActiveDocument;
                wordDoc.SaveAs2(docPath2, Word.WdSaveFormat.wdFormatDocumentDefault);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SaveXEDocumentToNewUser_2 process: " + e.Message, "Error", MessageBoxButtons.OK);
            }

            try
            {
                // UploadDocument deletes docPath after sending it; AddToTFile gets the bare file
                // name, the same name the upload used on the server.
                UploadDocument(docPath);
                AddToTFile(System.IO.Path.GetFileName(docPath), saveToNewClient.Description, theNewTarget, saveToNewClient.TFCategoryID);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SaveXEDocumentToNewUser_3 process: " + e.Message, "Error", MessageBoxButtons.OK);
            }


            //use  Application.ActiveDocument. in order to drill down to what matters
            Word.Document wordDoc2 = Application.ActiveDocument;
            // Outside any try, so a failure here reaches the caller. Saving back to docPath, which
            // the upload deleted, makes the open document carry the chosen file name again.
            wordDoc2.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);

            Globals.ThisAddIn.Application.ActiveWindow.Caption = "TorveRio Document: " + saveToNewClient.FileName;

            // A null DateTime? prints as an empty string, so this runs only after BeforePrint has
            // stored a time. DOCID was written by AddToTFile just above.
            if (!string.IsNullOrWhiteSpace(this.printDate.ToString()))
            {
                int docID = Convert.ToInt32(GetPropertyValue(TORVERIO_PROPERTY_DOCID));
                //We write the time to the DB here
                this.PluginAPI.UpdateDocPrintDate(docID, Convert.ToDateTime(this.printDate));
            }
        }

        /// <summary>
        /// Chooses the target for the active document: with no stored owner the user searches for
        /// one; with an owner, GetTargetForTorveRioDoc looks it up, and the search dialog is the
        /// fallback when it finds none or several. AddDocumentToSystem then saves and uploads.
        /// </summary>
        public void SaveXEDocument()
        {
            // The document is flagged as TorveRio before anything else, so the flag stays even
            // if the user later cancels a dialog.
            SetPropertyValue(TORVERIO_PROPERTY_ISTORVERIO, Office.MsoDocProperties.msoPropertyTypeBoolean, true);

            try
            {
                if (IsTorveRioTemplate())
                {
                    dynamic custProps = Application.ActiveDocument.CustomDocumentProperties;
                    custProps[TORVERIO_PROPERTY_ISTORVERIOTEMPLATE].Delete();
                }

                // entity must be current before SearchDialog gets it. GetDocumentOwner gives 0
                // when OWNERID is missing or not a number, which is taken as a new document.
                GetEntity();
                int ownerID = GetDocumentOwner();

                if (ownerID == 0) //no owner, new document 
                {
                    SearchDialog sDialog = new SearchDialog(this, PluginAPI, this.entity); //we send the AddIn, so it will close the Task pane

                    if (sDialog.ShowDialog() == DialogResult.OK)
                    {

                        DocTarget newDoc = sDialog.theTarget;

                        AddDocumentToSystem(newDoc);
                    }
                }
                else
                {
                    DocTarget newDoc = GetTargetForTorveRioDoc();

                    if (newDoc != null)
                    {
                        AddDocumentToSystem(newDoc);
                    }
                    else
                    {
                        SearchDialog sDialog = new SearchDialog(this, PluginAPI, this.entity); //we send the AddIn, so it will close the Task pane

                        if (sDialog.ShowDialog() == DialogResult.OK)
                        {
                            DocTarget newDoc2 = sDialog.theTarget;
                            AddDocumentToSystem(newDoc2);
                        }                    
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SaveXEDocument process: " + e.Message, "Error", MessageBoxButtons.OK);
            }
        }



        /// <summary>
        /// Marks the active document as a letter template, but only if its text holds at least one
        /// "&lt;&lt;". The missing-tag case throws into the catch below, which shows the message;
        /// nothing is uploaded here, only properties are set.
        /// </summary>
        public void SaveXELetterTemplate()
        {
            try
            {
                Word.Find dField = this.Application.ActiveDocument.Content.Find;
                object find_what = "<<";
                object matchCase = false;
                object missing = System.Type.Missing;

                // Execute's first two arguments are the search text and the match-case flag; the
                // rest stay Missing. It returns true when a match is found.
                if (!dField.Execute(ref find_what, ref matchCase, ref missing, ref missing, ref missing,
                   ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                   ref missing, ref missing, ref missing, ref missing))
                {

                    throw new Exception("The current document contains no TorveRio field tags.");
                }
                else
                {
                    LetterTemplateDialog letterDialog = new LetterTemplateDialog(PluginAPI);

                    if (letterDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Clearing the document flag keeps the template and document flags from
                        // both being set.
                        if (IsTorveRioDoc())
                        {
                            dynamic custProps = Application.ActiveDocument.CustomDocumentProperties;
                            custProps[TORVERIO_PROPERTY_ISTORVERIO].Delete();
                        }

                        SetPropertyValue(TORVERIO_PROPERTY_ISTORVERIOTEMPLATE, Office.MsoDocProperties.msoPropertyTypeBoolean, true);
                        SetPropertyValue(TORVERIO_PROPERTY_TEMPLATENAME, Office.MsoDocProperties.msoPropertyTypeString, letterDialog.LetterTemplateName);
                        SetPropertyValue(TORVERIO_PROPERTY_TEMPLATECATEGORY, Office.MsoDocProperties.msoPropertyTypeNumber, letterDialog.LetterTemplateCategory);
                        Globals.Ribbons.TorveRioRibbon.btnSimpleSave.Visible = true; //we only need this on when it's a torveRio template
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SaveXELetterTemplate process: " + e.Message, "Error", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Re-uploads the active template under its current name: the name comes from TEMPLATENAME
        /// or the document name, the server's template record is fetched, the document is saved to
        /// TEMP as &lt;name&gt;.docx and uploaded to the entity's Templates folder, and the record
        /// is updated.
        /// </summary>
        public void SimpleSaveXELetterTemplate()
        {
            string currentTemplateName = "";
            string docPath = "";
            string filePath = "";

            PxeServices.PxeSystem.Entity currentEntity = new Entity();
            string currentUsr = PluginAPI.UserName.Split('\\')[1];

            currentEntity = PluginAPI.GetUserCurrentEntity(currentUsr);

            int curEmployID = PluginAPI.GetEmployeeID(currentUsr);

            try
            {
                // Example without the property: a document named "Welcome.v2.docx" gives
                // "Welcome", the text before the first dot.
                if (!string.IsNullOrEmpty((string)GetPropertyValue(TORVERIO_PROPERTY_TEMPLATENAME)))
                {
                    currentTemplateName = (string)GetPropertyValue(TORVERIO_PROPERTY_TEMPLATENAME);
                }
                else
                {
                    if (Application.ActiveDocument.Name.Contains("."))
                    {
                        currentTemplateName = (Application.ActiveDocument.Name.Split('.')[0]);
                    }
                    else
                    {
                        currentTemplateName = (Application.ActiveDocument.Name);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SimpleSaveXELetterTemplate1 process: " + currentTemplateName + " .  " + e.Message, "Error", MessageBoxButtons.OK);
            }

            if (fileExtension != ".docx") // the template is saved as .docx below, whatever it was opened as
            {
                fileExtension = ".docx";
            }

            // Returns ints used below: data[1] goes where SaveNewTemplate passes categoryID to
            // ModifyTemplate, and data[0] where it passes categoryGroupID.
            int[] data = this.PluginAPI.GetTemplate(currentEntity.ID, currentTemplateName);

            try
            {
                docPath = Path.Combine(GetEnvTempDir(), String.Format("{0}.docx", currentTemplateName));
                Word.Document wordDoc = Application.ActiveDocument;
                wordDoc.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SimpleSaveXELetterTemplate2 process: " + docPath + " .  " + e.Message, "Error", MessageBoxButtons.OK);
            }

            try
            {
                // Saving under a GUID name points Word at another file, so docPath is no longer
                // held by the open document when ReadAllBytes reads it below.
                string tempPath = GetEnvTempDir() + Guid.NewGuid().ToString();
                filePath = Path.Combine(String.Format("{0}.docx", tempPath));
                Word.Document wordDoc = Application.ActiveDocument;
                wordDoc.SaveAs2(filePath, Word.WdSaveFormat.wdFormatDocumentDefault);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SimpleSaveXELetterTemplate5 process: Saving Issue. :  " + e.Message, "Error", MessageBoxButtons.OK);
            }

            try
            {
                // ToString("000") pads the entity ID to three digits: ID 7 and name "Welcome" give
                // "Templates\007\Welcome.docx"; ID 1234 stays "1234".
                string templatePath = "Templates\\" + currentEntity.ID.ToString("000") + "\\" + currentTemplateName + this.fileExtension;

                byte[] fileBytes = System.IO.File.ReadAllBytes(docPath);

                // The whole file goes in one call with counter 0, unlike UploadDocument's
                // chunking.
                this.PluginAPI.UploadFile(currentEntity.ID, templatePath, 0, fileBytes);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SimpleSaveXELetterTemplate7 process: " + filePath + " .  " + e.Message, "Error", MessageBoxButtons.OK);
            }

            try
            {
                // Same path as before. After ModifyTemplate gets the local path and extension, the
                // document is saved back to it so the open document again carries the template's
                // name.
                docPath = Path.Combine(GetEnvTempDir(), String.Format("{0}.docx", currentTemplateName));
                PluginAPI.ModifyTemplate(currentEntity.ID, curEmployID, data[1], currentTemplateName, data[0], currentEntity.Name, docPath, this.fileExtension);

                Word.Document wordDoc = Application.ActiveDocument;
                wordDoc.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);

            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SimpleSaveXELetterTemplate8 process: " + docPath + " .  " + e.Message, "Error", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// True when the property exists at all; GetPropertyValue returns null when it is absent,
        /// when there is no active document, or when reading it fails.
        /// </summary>
        public bool IsTorveRioDoc()
        {
            return (GetPropertyValue(TORVERIO_PROPERTY_ISTORVERIO) != null);
        }

        public bool IsTorveRioTemplate()
        {
            return (GetPropertyValue(TORVERIO_PROPERTY_ISTORVERIOTEMPLATE) != null);
        }

        /// <summary>
        /// Matches the name ignoring case, then indexes with the name as given and returns the
        /// property's Value as a dynamic. Every exception is swallowed and reported as null, so
        /// callers cannot tell a read failure from an absent property.
        /// </summary>
        public dynamic GetPropertyValue(string property)
        {
            try
            {
                if (Application.ActiveDocument != null)
                {
                    Office.DocumentProperties custProps = (Office.DocumentProperties)Application.ActiveDocument.CustomDocumentProperties;

                    if (custProps.Cast<Office.DocumentProperty>().Where(c => c.Name.ToLower().Equals(property.ToLower())).Count() > 0)
                    {
                        return custProps[property].Value;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch
            { }

            return null;

        }

        /// <summary>
        /// Adds the property with LinkToContent false when no property has exactly this name,
        /// otherwise overwrites its Value. Exceptions are not caught here, unlike in
        /// GetPropertyValue.
        /// </summary>
        public void SetPropertyValue(string property, Office.MsoDocProperties propertyType, dynamic value)
        {
            Office.DocumentProperties custProps = (Office.DocumentProperties)Application.ActiveDocument.CustomDocumentProperties;

            if (custProps.Cast<Office.DocumentProperty>().Where(c => c.Name.Equals(property)).Count() == 0)
            {
                custProps.Add(property, false, propertyType, value);
            }
            else
            {
                custProps[property].Value = value;
            }
        }

        public void OpenClientFromSearch(int profileID, int type, int ownerID)
        {
        }

        /// <summary>
        /// Refreshes entity from the install's config file: the install folder comes from the
        /// 32-bit view of HKLM, the config path is appended to it, and the LastBranch key of its
        /// Login section is parsed as an integer.
        /// </summary>
        public void GetEntity()
        {
            try
            {
                uint bufSize = 30000;
                System.Text.StringBuilder lpReturnedString = new System.Text.StringBuilder((int)bufSize);
                uint bytes;

                RegistryKey pxe_key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                pxe_key = pxe_key.OpenSubKey(@"SOFTWARE\\VELTEVIK\\TorveRio\\Install");
                // "Fail" comes back when the Path value is missing; the config part is appended
                // straight on, so Path needs its own trailing backslash.
                String configPath = Convert.ToString(pxe_key.GetValue("Path", "Fail"));

                if (configPath != "Fail")
                {
                    configPath += "Data\\Config\\TorveRio.cfg";


                    bytes = GetPrivateProfileString("Login", "LastBranch", "", lpReturnedString, bufSize, configPath);
                    // bytes is the number of characters copied, so Substring keeps exactly the
                    // value: "12" sets entity to 12. An empty value gives "", which
                    // Convert.ToInt32 rejects, and the catch leaves entity as it was.
                    var lastBranch = lpReturnedString.ToString().Substring(0, (int)bytes);
                    entity = Convert.ToInt32(lastBranch);
                }
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds a save target from the document's stored owner id and type letter. No owner id
        /// gives null at once; otherwise the profile search must return exactly one hit, and zero,
        /// several or a null result also give null so the caller falls back to its search dialog.
        /// </summary>
        public DocTarget GetTargetForTorveRioDoc()
        {
            GetEntity();

            ClientEmailSearchResultList foundClients = null;
            DocTarget target = null;
            // Missing properties default to owner 0 and type "C".
            int targetId = Convert.ToInt32(GetPropertyValue(TORVERIO_PROPERTY_OWNERID) ?? "0");
            string targetClassType = Convert.ToString(GetPropertyValue(TORVERIO_PROPERTY_DOCTYPE) ?? "C");

            if (targetId == 0)
            {
                //NO TARGET DETAILS STORED FOR THIS DOCUMENT.
                //UPLOAD AS NEW DOCUMENT - DO NOTHING HERE
            }
            else
            {
                //DO LOOKUP TO FIND THE TARGET THAT THIS DOCUMENT IS MEANT TO BE ADDED TO.
                //THE TYPE OF SEARCH NEEDED DEPENDS ON THE TYPE OF CLASS..
                foundClients = PluginAPI.ProfileSearch(entity, targetId, targetClassType);

                //IF NOT FOUND, OR FOUND MORE THAN ONE, RETURN NO TARGET AND LET THE CODE THAT CALLS THIS PROCEDURE PROMPT THE USER TO RESOLVE THIS ISSUE
                if (foundClients == null || foundClients.Count != 1)
                {
                    //COULDN'T FIND A FIT, OR FOUND MORE THAN ONE MATCH
                }
                else
                {
                    //WE FOUND A MATCH - USE THE DETAILS TO CREATE THE TARGET (CLIENT/INC/ORG/PROSPECT)
                    target = new DocTarget();
                    // Example: OWNERID 88, DOCTYPE "P" and a single hit with ProfileId 5 give
                    // OwnerID 5, RefID 88 and Name "P".
                    target.OwnerID = foundClients[0].ProfileId;
                    target.RefID = targetId;
                    target.RefIDType = SetDocumentType(foundClients, foundClients[0].ProfileId);
                    target.Name = targetClassType;
                }
            }

            return target;
        }

        /// <summary>
        /// Finds the result whose ProfileId matches and maps its class letter to a TFObjectTypes
        /// value. Its one caller passes the first result's own ProfileId, so the scan stops at
        /// index 0 and the first result's letter decides the type.
        /// </summary>
        private int SetDocumentType(ClientEmailSearchResultList Clients, int profileID)
        {
            int retVal;

            //find the right client profile
            int client = 0;
            bool check = true;
            while (check == true)
            {
                if (Clients[client].ProfileId == profileID)
                {
                    break;
                }

                client++;

            }

            //let's determine the type of the client, and establish its TFile category
            if (Clients[client].ProfileClassType == "C")  //client
            {
                retVal = (int)TFObjectTypes.Client;
            }
            else if (Clients[client].ProfileClassType == "K")   //corp
            {
                retVal = (int)TFObjectTypes.Contact;
            }
            else if (Clients[client].ProfileClassType == "I")   //ind
            {
                retVal = (int)TFObjectTypes.Individual;
            }
            else if (Clients[client].ProfileClassType == "CL")  //claim
            {
                retVal = (int)TFObjectTypes.Claim;
            }
            else if (Clients[client].ProfileClassType == "P") //if it's a Plan
            {
                retVal = (int)TFObjectTypes.Policy;
            }
            else //cannot determine the type of the client, set it to 'client' by default
            {
                retVal = (int)TFObjectTypes.Client;
            }

            return retVal;
        }

        /// <summary>
        /// Encrypts value with Windows DPAPI for the current user, using a fresh random 20-byte
        /// salt as extra entropy, and stores salt and ciphertext as base64 strings in two values of
        /// a current-user registry key. A blank value writes nothing and leaves earlier values in
        /// place.
        /// </summary>
        private void SetProtectedData(String value)
        {
            if (!String.IsNullOrWhiteSpace(value))
            {
                Byte[] stringBytes = Encoding.Unicode.GetBytes(value);
                Byte[] salt = new Byte[20];
                Byte[] protectedData;

                using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(salt, 0, 20);
                }

                // Unprotect needs this same salt and the same Windows user, which is why the salt
                // is stored next to the data.
                protectedData = ProtectedData.Protect(stringBytes, salt, DataProtectionScope.CurrentUser);

                RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELTEVIK\Word Addin", true);
                key.SetValue("valuee", Convert.ToBase64String(salt));
                key.SetValue("valuec", Convert.ToBase64String(protectedData));
            }
        }

        private string GetProtectedData()
        {
            try
            {
                // CreateSubKey opens the key, creating it if absent, here without write access; on
                // a first run both values are missing and the method returns null.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VELTEVIK\Word Addin", false);

                string encodedSalt = key.GetValue("valuee", String.Empty) as String;

                if (String.IsNullOrWhiteSpace(encodedSalt))
                {
                    return null;
                }

                Byte[] salt = Convert.FromBase64String(encodedSalt);

                string encodedData = key.GetValue("valuec", String.Empty) as String;

                if (String.IsNullOrWhiteSpace(encodedData))
                {
                    return null;
                }

                Byte[] protectedData = Convert.FromBase64String(encodedData);
                // Fails for another Windows user or altered data; like bad base64, that lands in
                // the catch and yields null.
                Byte[] unprotectedData = ProtectedData.Unprotect(protectedData, salt, DataProtectionScope.CurrentUser);

                return Encoding.Unicode.GetString(unprotectedData);
            }
            catch (Exception)
            {
                return null;
            }
        }


        // Additional Methods //
        private void RemoveOrphanedTaskPanes()
        {
            // Dropping panes whose Window is null keeps them out of ShowFieldTagsPane's Count test
            // and its show-all loop.
            for (int i = 0; i < CustomTaskPanes.Count; i++)
            {
                if (this.CustomTaskPanes[i].Window == null)
                {
                    this.CustomTaskPanes.Remove(CustomTaskPanes[i]);
                }
            }
        }

        /// <summary>
        /// Asks for a file name, description and category, marks the document as stored for target,
        /// then saves a TEMP copy, uploads and registers it, and sends any recorded print time.
        /// Cancel returns false before anything changes; otherwise it returns true even when a step
        /// failed and showed its own message.
        /// </summary>
        private bool AddDocumentToSystem(DocTarget target)
        {
            // An unsaved document's FullName has no folder or extension, e.g. "Document1", which
            // then becomes both the default file name and the description.
            string docFileName = Application.ActiveDocument.FullName;
            string fileName = System.IO.Path.GetFileName(docFileName);

            CategoryDialog catDialog = new CategoryDialog(PluginAPI);
            catDialog.FileName = fileName;
            catDialog.Description = System.IO.Path.GetFileNameWithoutExtension(fileName);

            if (catDialog.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            int? TFCategoryID = catDialog.TFCategoryID;
            firstFileName = catDialog.FileName;

            SetPropertyValue(TORVERIO_PROPERTY_ISTORVERIO, Office.MsoDocProperties.msoPropertyTypeBoolean, true);
            SetPropertyValue(TORVERIO_PROPERTY_DOCTYPE, Office.MsoDocProperties.msoPropertyTypeString, target.Name);

            // Same owner rule as SaveXEDocumentToNewUser: RefID for any class letter but "C",
            // OwnerID for "C".
            if (target.Name.ToString() != "C") //if it's a client, its info will be in different place in the DB
            {
                SetPropertyValue(TORVERIO_PROPERTY_OWNERID, Office.MsoDocProperties.msoPropertyTypeNumber, target.RefID);
            }
            else //if it's a client, then OwnerID has all the info           
            {
                SetPropertyValue(TORVERIO_PROPERTY_OWNERID, Office.MsoDocProperties.msoPropertyTypeNumber, target.OwnerID);
            }

            //if everything else failed
            if (string.IsNullOrWhiteSpace(fileExtension))
            {
                StoreFileExtension(".docx");
            }

            string sanFilname = GetSafeFilenameForMessage(catDialog.FileName);
            string docPath = GetEnvTempDir() + sanFilname; //GetEnvTempDir() adds the trailing backslash

            try
            {
                Word.Document wordDoc = Application.ActiveDocument;
                wordDoc.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the AddDocumentToSystem_1 process: " + e.Message, "Error", MessageBoxButtons.OK);
            }

            try
            {
                // The GUID-named save frees docPath for UploadDocument, which opens and deletes
                // it.
                string sanFilname2 = GetSafeFilenameForMessage(Guid.NewGuid().ToString());
                string docPath2 = GetEnvTempDir() + sanFilname2; //GetEnvTempDir() adds the trailing backslash
                Word.Document wordDoc2 = Application.ActiveDocument;
                wordDoc2.SaveAs2(docPath2, Word.WdSaveFormat.wdFormatDocumentDefault);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the AddDocumentToSystem_2 process: " + e.Message, "Error", MessageBoxButtons.OK);
            }

            try
            {
                UploadDocument(docPath);
                AddToTFile(System.IO.Path.GetFileName(docPath), catDialog.Description, target, TFCategoryID);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the AddDocumentToSystem_3 process: " + e.Message, "Error", MessageBoxButtons.OK);
            }


            //use  Application.ActiveDocument. in order to drill down to what matters
            Word.Document wordDoc3 = Application.ActiveDocument;
            // Not in a try, so a failure reaches SaveXEDocument's catch; it puts the chosen name
            // back on the open document after the upload deleted the file.
            wordDoc3.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);

            Globals.ThisAddIn.Application.ActiveWindow.Caption = "TorveRio Document: " + catDialog.FileName;

            if (!string.IsNullOrWhiteSpace(this.printDate.ToString()))
            {
                int docID = Convert.ToInt32(GetPropertyValue(TORVERIO_PROPERTY_DOCID));
                
                this.PluginAPI.UpdateDocPrintDate(docID, Convert.ToDateTime(this.printDate));
            }

            return true;
        }

        /// <summary>
        /// Sends the file's bytes to the server under its own file name for the current entity,
        /// then deletes the local file. Files up to CHUNK_SIZE go in one call, larger ones in
        /// numbered chunks. Shows a message and returns false on any error.
        /// </summary>
        private bool UploadDocument(string fileSpec)
        {
            try
            {
                GetEntity();

                FileStream s = null;
                // FileMode.Open with no access or share argument asks for read/write access, so
                // the file must not be held open for writing elsewhere; the GUID-named save before
                // each call moves Word off it.
                s = new FileStream(fileSpec, FileMode.Open);

                Byte[] b;

                long fileSize = s.Length;

                if (fileSize <= CHUNK_SIZE)
                {
                    b = new Byte[s.Length];
                    s.Read(b, 0, (int)s.Length);

                    PluginAPI.UploadFile(this.entity, Path.GetFileName(fileSpec), 0, b);
                }
                else
                {
                    int counter = 0;
                    int chunkRead = 0;

                    b = new Byte[CHUNK_SIZE];

                    while (chunkRead < fileSize)
                    {
                        // Each pass reads up to CHUNK_SIZE bytes; a short last chunk is trimmed
                        // with Take so only the bytes read are sent, and counter numbers the
                        // chunks from 0.
                        int read = s.Read(b, 0, CHUNK_SIZE);

                        PluginAPI.UploadFile(this.entity, Path.GetFileName(fileSpec), counter, read < CHUNK_SIZE ? b.Take(read).ToArray() : b);

                        chunkRead += read;
                        counter++;
                    }
                }

                s.Close();
                // The file is deleted once sent, so callers save to it again afterwards when the
                // document should keep that path.
                File.Delete(fileSpec);

                s.Dispose();

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("The system encountered an error when trying upload the document to the server: " + e.Message, "Failed Upload", MessageBoxButtons.OK);

                return false;
            }
        }

        /// <summary>
        /// Registers an uploaded server file against the target's owner, reference, object type and
        /// group, keeps the returned id in PXE_DOCID, and assigns a category when one is given.
        /// Errors are shown, not rethrown, so callers carry on.
        /// </summary>
        private void AddToTFile(string sPath, string sDesc, DocTarget target, int? tfCategoryId)
        {
            try
            {
                GetEntity();

                long docID = PluginAPI.AddServerFileToTFile(this.entity, sPath, sDesc, target.OwnerID, target.RefID, (TFObjectTypes)target.RefIDType, target.GroupID, target.GroupName);

                //we need to store the document id as the file itself is later on deleted.
                SetPropertyValue(TORVERIO_PROPERTY_DOCID, Office.MsoDocProperties.msoPropertyTypeString, docID.ToString());

                if (tfCategoryId.HasValue)
                {
                    int categoryId = tfCategoryId.Value;
                    PluginAPI.AssignCategory((int)docID, categoryId);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("The system encountered an error when trying to add the server file: " + e.Message, "Invalid Server File", MessageBoxButtons.OK);

            }
        }

        /// <summary>
        /// Adds a trailing backslash so callers can append a file name: "C:\Temp" gives "C:\Temp\",
        /// and a value already ending in one is kept.
        /// </summary>
        public static string GetEnvTempDir()
        {
            string outString = System.Environment.GetEnvironmentVariable("TEMP");

            if (!outString.EndsWith(@"\"))
            {
                outString = outString + @"\";
            }

            return outString;
        }

        /// <summary>
        /// Cuts the title at its first dot and appends fileExtension, so "Letter.v2.doc" with
        /// ".docx" gives "Letter.docx". A blank fileExtension is set to ".docx" first. An empty
        /// title gives "(No Subject)" plus the extension.
        /// </summary>
        public string GetSafeFilenameForMessage(String SanitizedTitle)
        {
            string strTitle = "";
            string safeFileName = "";

            // fileExtension is shared state, so this default also applies to every later save that
            // reads it.
            if (string.IsNullOrWhiteSpace(fileExtension))
            {
                StoreFileExtension(".docx");
            }

            if (String.IsNullOrEmpty(SanitizedTitle))
            {
                strTitle = "(No Subject)";
                SanitizedTitle = String.Format("{0}" + fileExtension, strTitle);

                return SanitizedTitle;
            }
            else if (SanitizedTitle.Contains('.')) //handle if there's a file extension on the File Name 
            {
                int indexOfExt = SanitizedTitle.IndexOf(".");

                safeFileName = SanitizedTitle.Substring(0, indexOfExt);

                safeFileName = String.Format("{0}" + fileExtension, safeFileName);

                return safeFileName;
            }
            else
            {
                safeFileName = String.Format("{0}" + fileExtension, SanitizedTitle);

                return safeFileName;
            }

        }

        /// <summary>
        /// A new document's FullName, like "Document1", has no extension, so none of the tests
        /// match until the document is saved to a file. The tests look for the text anywhere in the
        /// lowercased path.
        /// </summary>
        private bool HasDocEverBeenSaved()
        {
            string DocsPath = Application.ActiveDocument.FullName.ToLower();

            // .doc, .rtf, .let, .docx
            return (

                    (DocsPath.Contains(".doc")) ||
                    (DocsPath.Contains(".rtf")) ||
                    (DocsPath.Contains(".let")) ||
                    (DocsPath.Contains(".docx"))

                  );
        }

        /// <summary>
        /// Types fieldTag into the document: at a plain cursor it is inserted, and over a normal
        /// selection it replaces the selection only when Word's ReplaceSelection option is on. Any
        /// other selection type inserts nothing.
        /// </summary>
        public void InsertFieldTag(string fieldTag)
        {


            // The user's Overtype setting is kept here and restored after typing, so the tag is
            // inserted rather than typed over existing text without changing the setting for good.
            bool oldOvertype = Application.Options.Overtype;

            Word.Application app = this.Application;
            Word.Window window = app.ActiveWindow;
            Word.Document doc = Application.ActiveDocument;
            Word.Selection selection = Application.Selection;


            //Device to replace text selected using Insert mode.
            if (Application.Options.Overtype)
            {
                Application.Options.Overtype = false;
            }



            if (selection.Type == Microsoft.Office.Interop.Word.WdSelectionType.wdSelectionIP) //if it's the initial point (I)
            {
                selection.TypeText(fieldTag);
            }
            else if (selection.Type == Microsoft.Office.Interop.Word.WdSelectionType.wdSelectionNormal)
            {
                if (Application.Options.ReplaceSelection)
                {
                    app.Selection.Delete(); //No need to state parameters since method declared in interop class directly
                    selection.TypeText(fieldTag);
                }

            }

            Application.Options.Overtype = oldOvertype;

            // Returns keyboard focus to the document window and releases the COM reference taken
            // for it.
            window.SetFocus();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
        }

        /// <summary>
        /// Saves the active document as a new template: sets its name and template flag, writes it
        /// to TEMP, uploads the bytes to the entity's Templates folder and records it with
        /// ModifyTemplate. A ".let" extension keeps RTF format and the .let name; every other case,
        /// blank included, becomes .docx.
        /// </summary>
        public void SaveNewTemplate(int entityID, string entity, int EmployeeID, int categoryID, string TemplateName) //save a template
        {
            string docPath = "";
            string filePath = "";

            SetPropertyValue(TORVERIO_PROPERTY_TEMPLATENAME, Office.MsoDocProperties.msoPropertyTypeString, TemplateName);

            if (!this.IsTorveRioTemplate()) //if it's not a template, mark it as one..
            {
                SetPropertyValue(TORVERIO_PROPERTY_ISTORVERIOTEMPLATE, Office.MsoDocProperties.msoPropertyTypeBoolean, true);
            }

            int categoryGroupID = -1;

            if (!string.IsNullOrEmpty(fileExtension)) //if we have defined a file extension..
            {
                if (fileExtension.ToLower() == ".let") //legacy file..
                {
                    try
                    {
                        docPath = Path.Combine(GetEnvTempDir(), String.Format("{0}.let", TemplateName));
                        Word.Document wordDoc = Application.ActiveDocument;
                        // wdFormatRTF keeps legacy .let templates as RTF content under their .let
                        // name.
                        wordDoc.SaveAs2(docPath, Word.WdSaveFormat.wdFormatRTF);

                        string tempFilePath = GetEnvTempDir() + Guid.NewGuid().ToString();
                        // Path.Combine with one argument returns it unchanged, so filePath is
                        // "<TEMP>\<guid>.let"; saving there moves Word off docPath before it is
                        // read.
                        filePath = Path.Combine(String.Format("{0}.let", tempFilePath));
                        Word.Document wordDoc1 = Application.ActiveDocument;
                        wordDoc1.SaveAs2(filePath, Word.WdSaveFormat.wdFormatRTF);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("An error occured during the SaveNewTemplate1 process: " + docPath + " . " + filePath + " . " + e.Message, "Error", MessageBoxButtons.OK);
                    }
                }
                else
                {
                    try
                    {
                        fileExtension = ".docx";

                        docPath = Path.Combine(GetEnvTempDir(), String.Format("{0}.docx", TemplateName));
                        Word.Document wordDoc = Application.ActiveDocument;
                        wordDoc.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);

                        //files can't be overwritten or deleted if otherwise in use, hence the new file path
                        string tempFilePath = GetEnvTempDir() + Guid.NewGuid().ToString();
                        filePath = Path.Combine(String.Format("{0}.docx", tempFilePath));
                        Word.Document wordDoc1 = Application.ActiveDocument;
                        wordDoc1.SaveAs2(filePath, Word.WdSaveFormat.wdFormatDocumentDefault);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("An error occured during the SaveNewTemplate2 process: " + docPath + " . " + filePath + " . " + e.Message, "Error", MessageBoxButtons.OK);
                    }
                }
            }
            else
            {
                try
                {
                    fileExtension = ".docx";

                    docPath = Path.Combine(GetEnvTempDir(), String.Format("{0}.docx", TemplateName));
                    Word.Document wordDoc = Application.ActiveDocument;
                    wordDoc.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);

                    //files can't be overwritten or deleted if otherwise in use, hence the new file path
                    string tempFilePath = GetEnvTempDir() + Guid.NewGuid().ToString();
                    filePath = Path.Combine(String.Format("{0}.docx", tempFilePath));
                    Word.Document wordDoc1 = Application.ActiveDocument;
                    wordDoc1.SaveAs2(filePath, Word.WdSaveFormat.wdFormatDocumentDefault);
                }
                catch (Exception e)
                {
                    MessageBox.Show("An error occured during the SaveNewTemplate3 process: " + docPath + " . " + filePath + " . " + e.Message, "Error", MessageBoxButtons.OK);
                }
            }

            // Read outside any try: a missing key or AgencyName value throws out of the method
            // after the local saves and before any upload.
            RegistryKey pxe_key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            pxe_key = pxe_key.OpenSubKey(@"SOFTWARE\\VELTEVIK\\TorveRio\\Install");
            string AgencyName = pxe_key.GetValue("AgencyName").ToString();

            if (fileExtension.ToLower() != ".let") //saved as .docx above; a legacy file keeps its extension
            {
                try
                {
                    // Example: entityID 7 and "Welcome" give "Templates\007\Welcome.docx";
                    // categoryGroupID goes to the server as -1.
                    string templatePath = "Templates\\" + entityID.ToString("000") + "\\" + Path.Combine(String.Format("{0}.docx", TemplateName));

                    byte[] fileBytes = System.IO.File.ReadAllBytes(docPath);

                    this.PluginAPI.UploadFile(entityID, templatePath, 0, fileBytes);

                    this.PluginAPI.ModifyTemplate(entityID, EmployeeID, categoryID, TemplateName, categoryGroupID, AgencyName, docPath, ".docx");
                }
                catch (Exception e)
                {
                    MessageBox.Show("An error occured during the SaveNewTemplate4 process: " + docPath + " . " + e.Message, "Error", MessageBoxButtons.OK);
                }
            }
            else
            {
                try
                {
                    string templatePath = "Templates\\" + entityID.ToString("000") + "\\" + TemplateName + this.fileExtension;

                    byte[] fileBytes = System.IO.File.ReadAllBytes(docPath);

                    this.PluginAPI.UploadFile(entityID, templatePath, 0, fileBytes);

                    this.PluginAPI.ModifyTemplate(entityID, EmployeeID, categoryID, TemplateName, categoryGroupID, AgencyName, docPath, this.fileExtension);
                }
                catch (Exception e)
                {
                    MessageBox.Show("An error occured during the SaveNewTemplate5 process: " + docPath + " . " + e.Message, "Error", MessageBoxButtons.OK);
                }
            }

            try
            {
                // Leaves the open document saved as <TEMP>\<name>.docx in the default format, for
                // .let templates too.
                docPath = Path.Combine(GetEnvTempDir(), String.Format("{0}.docx", TemplateName));
                Word.Document wordDoc = Application.ActiveDocument;

                wordDoc.SaveAs2(docPath, Word.WdSaveFormat.wdFormatDocumentDefault);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occured during the SaveNewTemplate6 process: " + docPath + " . " + e.Message, "Error", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Convert.ToInt32 turns a missing property (null) into 0 and a stored number into its
        /// value; anything it cannot convert also gives 0.
        /// </summary>
        public int GetDocumentOwner()
        {
            int ownerID = 0;
            try
            {
                ownerID = Convert.ToInt32(GetPropertyValue(TORVERIO_PROPERTY_OWNERID));
                return ownerID;
            }
            catch
            {
                return ownerID;
            }
        }


        // FIND AND REPLACE INPUT TAGS STUFF
        private List<LEInputTag> gatherInputTags()
        {
            // Fetches the letter input tags for entity and keeps, in server order, each tag whose
            // "<<tag>>" form occurs at least once in the document's content. Example: tags
            // ClientName and Date with only "<<Date>>" present give a list of just Date.
            List<LEInputTag> foundInputTags = new List<LEInputTag>();
            List<LEInputTag> inputTags = PluginAPI.GetLEInputFieldTags(this.entity, true); //true shows only letter input tags

            foreach (LEInputTag inputTag in inputTags)
            {
                object find_what = "<<" + inputTag.InputTag + ">>";
                // A fresh Find is taken for each tag, so each search starts over the whole
                // content.
                Word.Find dField = this.Application.ActiveDocument.Content.Find;
                object find_word = find_what;
                object missing = System.Type.Missing;

                if (dField.Execute(ref find_word, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing))
                {
                    foundInputTags.Add(inputTag);
                }
            }

            return foundInputTags;
        }

        /// <summary>
        /// Pairs foundInputTags[x] with values[x], so values must hold at least as many entries, in
        /// the same order. Each Execute replaces every "&lt;&lt;tag&gt;&gt;" in the content with
        /// its value, e.g. every "&lt;&lt;ClientName&gt;&gt;" with "North Office".
        /// </summary>
        private void ReplaceTags(List<LEInputTag> foundInputTags, List<string> values)
        {
            int x = 0;
            foreach (LEInputTag inputTag in foundInputTags)
            {
                object find_what = "<<" + inputTag.InputTag + ">>";
                object ReplaceAll = Word.WdReplace.wdReplaceAll;
                Word.Find dField = this.Application.ActiveDocument.Content.Find;
                dField.Text = inputTag.InputTag;
                dField.Replacement.Text = values[x];
                // The FindText argument, "<<tag>>", is what is searched; the replacement comes
                // from Replacement.Text because ReplaceWith is passed as missing, the Type.Missing
                // field from the designer half of this class.
                dField.Execute(ref find_what, ref missing,
                            ref missing, ref missing, ref missing,
                            ref missing, ref missing, ref missing,
                            ref missing, ref missing, ref ReplaceAll,
                            ref missing, ref missing, ref missing,
                            ref missing);
                x++;
            }
        }


        public void StoreFileExtension(string tempFileExtension)
        {
            fileExtension = tempFileExtension;
        }

        /// <summary>
        /// Checks upload rights for uploadType: the part of UserName before the backslash is passed
        /// as currentUser, the part after it finds the current entity and employee id. Any failure,
        /// a UserName without a backslash included, returns false.
        /// </summary>
        public bool LEPermissionCheck(int uploadType)
        {
            try
            {
                bool allowUpload;
                Entity currentEntity = new Entity();
                string currentUser = PluginAPI.UserName.Split('\\')[0];  //get user name
                string currentUsr = PluginAPI.UserName.Split('\\')[1];

                currentEntity = PluginAPI.GetUserCurrentEntity(currentUsr);

                int curEmployID = PluginAPI.GetEmployeeID(currentUsr);

                allowUpload = PluginAPI.CheckLEPermissions(uploadType, currentEntity.ID, curEmployID, currentUser);

                return allowUpload;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            // FinishInitialization in the designer half calls this before OnStartup, so these
            // handlers are attached before Startup is raised.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
