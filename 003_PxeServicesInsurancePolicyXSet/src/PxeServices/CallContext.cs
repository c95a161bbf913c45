using System;

namespace PxeServices
{
    /// <summary>
    /// Created for every service call this class provides
    /// access to the incoming message properties and exposes session level properties as well.
    /// </summary>
    public class CallContext
    {
        private PxeServices.Security.User mclsUser;
        private PhxLibS.CAgency mclsAgency;
        private int miEmployeeId;

        private PxeServices.Wcf.PxeMessageProperties properties;


        /// <summary>
        /// Constructor reads the message properties of the current operation context; when there is none, services will not work.
        /// </summary>
        public CallContext()
        {
            // Outside a WCF operation no properties are loaded, and every property of this class
            // then throws on first use.
            if (System.ServiceModel.OperationContext.Current != null)
            {
                // The cast fails if the message property is of another type, and the indexer
                // throws when no property of that name was attached to the incoming message.
                properties = (PxeServices.Wcf.PxeMessageProperties)System.ServiceModel.OperationContext.Current.IncomingMessageProperties["PxeMessageProperties"];
                // The user is captured once at construction; EmployeeId uses this copy, while User
                // reads the message properties again.
                mclsUser = properties.User;
            }
        }

        /// <summary>
        /// Returns the id of the incoming message.
        /// </summary>
        public long MessageId
        {
            get { return properties.MessageId; }
        }

        /// <summary>
        /// Returns the name of the current action of the client (Create, Save, etc.).
        /// </summary>
        /// <value>The name of the active action in the client.</value>
        public string Action
        {
            get { return properties.Action; }
        }

        /// <summary>
        /// Gets the session key used for sql profiling
        /// </summary>
        public string SessionKey
        {
            get { return properties.SessionKey; }
        }

        /// <summary>
        /// Returns the machine name of the client calling the server.
        /// </summary>
        public string ClientMachineName
        {
            get { return properties.MachineName; }
        }

        /// <summary>
        /// Returns the IP address of the client calling the server.
        /// </summary>
        public string ClientAddress
        {
            get { return properties.RemoteAddress; }

        }

        /// <summary>
        /// Returns back the current User's special role (blank if no role).
        /// </summary>
        public string SpecialRole
        {
            get { return properties.SpecialRole; }
        }

        public string FullUserName
        {
            get { return properties.FullUserName; }
        }

        public PxeServices.Security.User User
        {
            get { return properties.User; }
        }

        public string AgencyName
        {
            get { return properties.AgencyName; }
        }

        /// <summary>
        /// Returns back the UserName of the current User executing this session.
        /// </summary>
        public string UserName
        {
            get { return properties.UserName; }
        }

        public PhxLibS.CAgency Agency
        {
            get { return properties.Agency; }
        }

        /// <summary>
        /// Returns back the EmployeeID of the current User executing this session.
        /// </summary>
        public int EmployeeId
        {
            get
            {
                // Zero doubles as "not looked up yet", so an unknown user repeats the database
                // query on every read.
                if (miEmployeeId == 0)
                {
                    // Requires both Agency and the captured user; either being null throws here.
                    miEmployeeId = GetEmployeeIdForUserName(Agency.DatabaseProxy, mclsUser.UserName);
                }

                return miEmployeeId;
            }
        }

        /// <summary>
        /// Gets the employeeid for the passed username
        /// </summary>
        /// <param name="clsDatabase">The database to query.</param>
        /// <param name="sUserName">The username to qualify.</param>
        /// <returns>The interger employee id.</returns>
        private int GetEmployeeIdForUserName(SISNetUtilities.CDatabase clsDatabase, string sUserName)
        {
            System.Data.SqlClient.SqlCommand _ccmd = null;
            System.Data.SqlClient.SqlParameter _prm = null;
            int _iOrd = 0;
            int _iEmployeeId = 0;

            _ccmd = new System.Data.SqlClient.SqlCommand();
            _ccmd.CommandText = "SELECT E.EmployeeId FROM Employee E INNER JOIN Profile P ON E.ProfileID = P.ProfileID WHERE P.LogonUID = @UserName";
            _ccmd.CommandType = System.Data.CommandType.Text;

            // The parameter is sized to 20 characters, so longer user names are truncated by the
            // provider and may match a different logon.
            _prm = _ccmd.Parameters.Add("@UserName", System.Data.SqlDbType.VarChar, 20);
            _prm.Value = sUserName;

            using (System.Data.IDataReader _reader = clsDatabase.ExecuteReader(_ccmd))
            {
                // Only the first row is used; with no match the result is 0, and with several
                // matches the choice depends on the database's row order.
                if (_reader.Read())
                {
                    _iOrd = _reader.GetOrdinal("EmployeeId");
                    // The column must be a smallint for GetInt16 to succeed; the value is widened
                    // to int on return.
                    _iEmployeeId = _reader.GetInt16(_iOrd);
                }
            }
            return _iEmployeeId;
        }
    }
}
