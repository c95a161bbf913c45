/*
 * Authenticates and authorizes service calls and records them in log tables. Authenticator
 * compares a salted MD5 hash of the password with the value returned by sSYS_Login. For bad
 * credentials it does not throw but returns a policy holding either a name claim or an
 * invalid-user claim. Authorizor runs per operation: it ensures a PxeSession, attaches
 * PxeMessageProperties, rejects malformed requests, and validates or creates a session whose key
 * goes back in the PxeSessionId header. It then checks the action against the user's permissions
 * and those of any special role. Logger writes bad requests, requests and responses to the system
 * database, linking each response to its request through MessageId.
 */
namespace PxeServices.Security {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Data.SqlClient;
    using PxeServices.Wcf;
    using System.ServiceModel;
    using System.IdentityModel.Policy;
    using System.IdentityModel.Claims;
    using System.IdentityModel.Selectors;
    using PxeServices;
    using SISNetUtilities;
    using PhxLibS;
    using System.Collections.ObjectModel;

    class Authenticator : System.IdentityModel.Selectors.UserNameSecurityTokenAuthenticator
    {
        protected override ReadOnlyCollection<IAuthorizationPolicy> ValidateUserNamePasswordCore(string userName, string password)
        {
            User user;
            string hashedPwd = null;
            CEncoding crypto;
            CAgency agency = null;
            System.Data.SqlClient.SqlCommand command;
            string dbPwd = null;
            bool success = true;
            Claim claim;

            // A name that cannot be parsed into a User fails without touching any database.
            user = User.FromFullUserName(userName);
            if (user == null)
            {
                success = false;
            }

            if (success)
            {
                agency = Application.AgencyFactory.GetAgencyByName(user.AgencyName);
                if (agency == null)
                {
                    success = false;
                }
            }

            if (success)
            {
                crypto = new CEncoding();
                // The hash input is the password, a fixed salt string and the agency's license ID,
                // so the same password hashes differently in each agency. The stored value must
                // have been produced the same way for the comparison below to match.
                hashedPwd = crypto.MD5HashString(password + "<password-salt>" + agency.License.AgencyID);

                command = new System.Data.SqlClient.SqlCommand(@"EXEC sSYS_Login @UID");
                // The login lookup uses the bare UserName, whereas the agency was found from the
                // AgencyName part of the full name.
                command.Parameters.AddWithValue("@UID", user.UserName);


                using (System.Data.IDataReader reader = agency.DatabaseProxy.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        // Rows with NULL in the first or second column are skipped. Any other row
                        // whose second column differs from the computed hash, compared
                        // case-sensitively, fails the login.
                        if (!reader.IsDBNull(0) && !reader.IsDBNull(1))
                        {
                            dbPwd = reader.GetString(1);
                            if (dbPwd != hashedPwd)
                            {
                                success = false;
                            }
                        }
                    }
                }
            }

            if (success)
            {
                claim = Claim.CreateNameClaim(userName);
            }
            else
            {
                // A failed check produces a claim of a fixed custom type rather than an exception,
                // so the call moves on to authorization carrying a claim that marks it invalid.
                claim = new Claim(@"http://TorveRio.com/InvalidUserNameClaim", true, Rights.PossessProperty);
            }

            return new List<IAuthorizationPolicy>() { new PxeAuthorizationPolicy(new DefaultClaimSet(claim)) }.AsReadOnly();
        }
    }

    public class Authorizor : ServiceAuthorizationManager
    {
        protected override bool CheckAccessCore(System.ServiceModel.OperationContext context)
        {
            bool allowed = false;
            // Creates a PxeSession for the current context when none exists yet.
            if (PxeSession.Current == null)
            {
                PxeSession.Current = new PxeSession();
            }
            PxeMessageProperties properties = new PxeMessageProperties(context);
            // Attaching the properties under PxeMessageProperties.Name makes them available to
            // later stages of this same request.
            context.IncomingMessageProperties.Add(PxeMessageProperties.Name, properties);

            // Checks run in a fixed order: missing user name, malformed name, unknown agency,
            // failed authentication, then missing machine name. Each is logged as suspicious. All
            // except failed authentication throw; that one returns false, which WCF reports as
            // access denied.
            if (properties.FullUserName == null)
            {
                Logger.LogBadRequest(properties, "No Username", true);
                throw new UnauthorizedAccessException("Bad request logged. Reason = UR-250.");
            }

            if (properties.User == null)
            {
                Logger.LogBadRequest(properties, "Malformed Username: " + properties.FullUserName, true);
                throw new UnauthorizedAccessException("Bad request logged. Reason = 1679.");
            }

            CAgency agency = properties.Agency;
            if (agency == null)
            {
                Logger.LogBadRequest(properties, "Bad Agency Name", true);
                throw new UnauthorizedAccessException("Bad request logged. Reason = U-14.");
            }

            if (properties.AuthenticationFailed)
            {
                Logger.LogBadRequest(properties, "User Authentication Failed", true);
                return false;
            }

            if (properties.MachineName == null)
            {
                Logger.LogBadRequest(properties, "Missing MachineName", true);
                throw new UnauthorizedAccessException("Bad request logged. Reason = 7456.");
            }
            // The employee ID is looked up from the agency database and passed into session
            // validation below.
            int employeeID = PxeServices.Application.GetEmployeeId(agency.DatabaseProxy, properties.UserName);
            string sessionKey;
            string specialRole = properties.SpecialRole;
            // Reuses the caller's session key or issues a new one. specialRole is passed by ref
            // and may be changed, so both results are written back to properties.
            sessionKey = SessionManager.ValidateOrCreateSession(
                        agency.SysDatabaseProxy,
                        agency.ID,
                        employeeID,
                        properties.UserName,
                        properties.SessionKey,
                        properties.MachineName,
                        properties.RemoteAddress,
                        ref specialRole);
            properties.SessionKey = sessionKey;
            properties.SpecialRole = specialRole;
            // A null key means no session could be granted. This is logged as not suspicious and
            // the call is rejected with an exception.
            if (sessionKey == null)
            {
                Logger.LogBadRequest(properties, "No more Sessions available", false);
                throw new UnauthorizedAccessException("All sessions for this agency are in use.");
            }
            // put the session key in the http message header
            MessageHeaderHelper.SetHeaderValue("PxeSessionId", sessionKey);


            // now check permissions
            allowed = PxeAuthorizor.IsAccessAllowed(properties.User, properties.Action);
            // With a special role, the action must be allowed both for the user and for a User
            // whose name is the role. Failing the second check throws instead of returning false.
            if (allowed && properties.SpecialRole != null)
            {
                if (!PxeAuthorizor.IsAccessAllowed(new User() { AgencyName = properties.AgencyName, UserName = properties.SpecialRole }, properties.Action))
                {
                    Logger.LogBadRequest(properties, "Bad request for SpecialRole", true);
                    throw new UnauthorizedAccessException("That action cannot be accomplished when logged in in this manner.");
                }
            }

            // A plain permission denial is logged as not suspicious, and false is returned to WCF.
            if (!allowed)
            {
                Logger.LogBadRequest(properties, "Not Authorized", false);
            }

            return allowed;
        }
    }

    static class Logger
    {
        public static void LogBadRequest(PxeMessageProperties properties, string reason, bool suspicious)
        {
            // Log rows go to the system database rather than the agency's, so a request is
            // recorded even when its agency could not be resolved.
            CDatabase db = PxeServices.Database.DBHelper.GetSystemDatabase();
            SqlCommand command = new SqlCommand(@"INSERT INTO LOGBadRequest (AgencyName, UserName, SessionKey, MachineName, RemoteAddress, Action, SpecialRole, Reason, Suspicious)
                VALUES (@AgencyName, @UserName, @SessionKey, @MachineName, @RemoteAddress, @Action, @SpecialRole, @Reason, @Suspicious)");
            command.Parameters.AddWithValue("@AgencyName", SafeSubstring(properties.AgencyName, 0, 255));
            command.Parameters.AddWithValue("@UserName", SafeSubstring(properties.UserName, 0, 255));
            command.Parameters.AddWithValue("@SessionKey", SafeSubstring(properties.SessionKey, 0, 255));
            command.Parameters.AddWithValue("@MachineName", SafeSubstring(properties.MachineName, 0, 255));
            command.Parameters.AddWithValue("@RemoteAddress", SafeSubstring(properties.RemoteAddress, 0, 255));
            command.Parameters.AddWithValue("@Action", SafeSubstring(properties.Action, 0, 255));
            command.Parameters.AddWithValue("@SpecialRole", SafeSubstring(properties.SpecialRole, 0, 255));
            command.Parameters.AddWithValue("@Reason", SafeSubstring(reason, 0, 255));
            command.Parameters.AddWithValue("@Suspicious", suspicious);

            db.ExecuteNonQuery(command);
        }

        public static void LogRequest(PxeMessageProperties properties)
        {
            CDatabase db = PxeServices.Database.DBHelper.GetSystemDatabase();
            SqlCommand command = new SqlCommand(@"INSERT INTO LOGRequest (AgencyName, UserName, SessionKey, MachineName, RemoteAddress, Action, SpecialRole)
                VALUES (@AgencyName, @UserName, @SessionKey, @MachineName, @RemoteAddress, @Action, @SpecialRole); SELECT @@IDENTITY");
            command.Parameters.AddWithValue("@AgencyName", SafeSubstring(properties.AgencyName, 0, 255));
            command.Parameters.AddWithValue("@UserName", SafeSubstring(properties.UserName, 0, 255));
            command.Parameters.AddWithValue("@SessionKey", SafeSubstring(properties.SessionKey, 0, 255));
            command.Parameters.AddWithValue("@MachineName", SafeSubstring(properties.MachineName, 0, 255));
            command.Parameters.AddWithValue("@RemoteAddress", SafeSubstring(properties.RemoteAddress, 0, 255));
            command.Parameters.AddWithValue("@Action", SafeSubstring(properties.Action, 0, 255));
            command.Parameters.AddWithValue("@SpecialRole", SafeSubstring(properties.SpecialRole, 0, 255));

            // SELECT @@IDENTITY returns the new LOGRequest row's ID, which becomes MessageId.
            // LogResponse reuses it as LOGRequestID, so LogRequest must run first for the same
            // properties object.
            object result = db.ExecuteScalar(command);
            properties.MessageId = Convert.ToInt64(result);
        }

        public static void LogResponse(PxeMessageProperties properties, bool isFault)
        {
            CDatabase db = PxeServices.Database.DBHelper.GetSystemDatabase();
            SqlCommand command = new SqlCommand(@"INSERT INTO LOGResponse (LOGRequestID, ElapsedMilliseconds, IsFault)
                VALUES (@LOGRequestID, @ElapsedMilliseconds, @IsFault)");
            command.Parameters.AddWithValue("@LOGRequestID", properties.MessageId);
            command.Parameters.AddWithValue("@ElapsedMilliseconds", properties.GetElapsedMilliseconds());
            command.Parameters.AddWithValue("@IsFault", isFault);

            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns at most length characters starting at index, or DBNull.Value for null so that
        /// AddWithValue sends SQL NULL. For example, a 300-character name with index 0 and length
        /// 255 keeps 255 characters, while 'abc' keeps val.Length - 0 = 3.
        /// </summary>
        private static object SafeSubstring(string val, int index, int length)
        {
            if (val != null)
            {
                return val.Substring(index, (length + index) > val.Length ? val.Length - index : length);
            }
            else
            {
                return DBNull.Value;
            }
        }
    }
}
