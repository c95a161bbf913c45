/*
 * Signs a user in through one PXEPluginAPI instance that the form owns and exposes, and records
 * success in IsLoggedon. Given saved user information, the constructor tries a silent sign-in, so
 * IsLoggedon may already be true before the form is ever shown. Each click of Sign In retries, and
 * the form closes with OK only on success. GetUserInfo builds the string that the constructor
 * parses.
 */
using System;
using System.Windows.Forms;
using PXEPluginClient;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// Signs in to TorveRio (PXEPluginAPI.Connect) with agency\user and password. Given the value GetUserInfo gave at
    /// an earlier sign-in, it signs in at once, without showing itself; when that fails it asks.
    /// </summary>
    public class LoginForm : Form
    {
        public PXEPluginAPI pxepluginAPI = new PXEPluginAPI();
        public bool IsLoggedon;

        private readonly TextBox txtUserName = new TextBox { Name = "txtUserName", Left = 130, Top = 15, Width = 200 };
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", Left = 130, Top = 45, Width = 200, UseSystemPasswordChar = true };
        private readonly Label lblMessage = new Label { Name = "lblMessage", Left = 15, Top = 75, Width = 320 };

        public LoginForm(string userInfo)
        {
            Text = "TorveRio Sign In";
            Width = 360;
            Height = 170;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button btnOK = new Button { Name = "btnOK", Text = "Sign In", Left = 130, Top = 100 };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 230, Top = 100, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { new Label { Text = @"Agency\User:", Left = 15, Top = 18 }, txtUserName,
                new Label { Text = "Password:", Left = 15, Top = 48 }, txtPassword, lblMessage, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            if (userInfo != null)
            {
                // Splits at the first newline only: "agency\jdoe\npw" gives the user "agency\jdoe"
                // and the password "pw". Without a newline there is one part, so no sign-in is
                // tried and only the user name is filled in.
                string[] parts = userInfo.Split(new[] { '\n' }, 2);
                txtUserName.Text = parts[0];
                IsLoggedon = parts.Length == 2 && SignIn(parts[0], parts[1]);
            }
        }

        /// <summary>
        /// The signed-in agency\user and password, one line each: the value to give the next start's LoginForm.
        /// </summary>
        public string GetUserInfo()
        {
            return pxepluginAPI.UserName + "\n" + pxepluginAPI.Password;
        }

        private bool SignIn(string userName, string password)
        {
            try
            {
                return pxepluginAPI.Connect(userName, password);
            }
            catch (Exception ex)
            {
                // Any exception ends as false with its innermost message shown, which btnOK_Click
                // takes as the sign that a reason is already on screen.
                lblMessage.Text = ex.GetBaseException().Message;
                return false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Cleared first, so the generic message below appears only when Connect returned false
            // without throwing.
            lblMessage.Text = "";
            IsLoggedon = SignIn(txtUserName.Text, txtPassword.Text);
            if (IsLoggedon)
            {
                DialogResult = DialogResult.OK;
            }
            else if (lblMessage.Text == "")
            {
                lblMessage.Text = "The user name or the password is wrong.";
            }
        }
    }
}
