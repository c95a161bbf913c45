namespace TorveRio.WordPlugin
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// After a sign-in: keeps it (protected) for the next start's LoginForm, and attaches the handlers of
        /// Word's events (ThisAddIn_DocumentOpen is a copy of Application_DocumentOpen and stays unattached).
        /// </summary>
        private void LoginComplete(string userInfo)
        {
            SetProtectedData(userInfo);

            Application.DocumentChange += Application_DocumentChange;
            Application.DocumentOpen += Application_DocumentOpen;
            Application.NewDocument += Application_NewDocument;
            Application.DocumentBeforeClose += Application_DocumentBeforeClose;
            Application.DocumentBeforeSave += Application_DocumentBeforeSave;
            Application.DocumentBeforePrint += Application_BeforePrint;
            Application.WindowActivate += Application_WindowActivate;
        }
    }
}
