/*
 * Gathers per-request details of an incoming WCF call from its OperationContext: the action,
 * custom headers for session key, machine name and special role, the caller's remote address, and
 * the authentication outcome drawn from the security claim sets. A stopwatch started during
 * construction lets callers measure how long the request has been running. The user is parsed from
 * the name claim, and AgencyName and UserName are read through it. The agency object is looked up
 * by name on first access and then cached.
 */
namespace PxeServices.Wcf
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.IdentityModel.Claims;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    using PhxLibS;

    using PxeServices.Security;

    using User = PxeServices.Security.User;

    #endregion

    public class PxeMessageProperties
    {
        public const string Name = "PxeMessageProperties";

        private Stopwatch stopwatch;

        /// <summary>
        /// Backing field for Agency; stays null until a lookup returns a non-null agency.
        /// </summary>
        private CAgency agency;

        public long MessageId { get; set; }

        public string Action { get; set; }

        public string SessionKey { get; set; }

        public string MachineName { get; set; }

        public string RemoteAddress { get; set; }

        public string SpecialRole { get; set; }

        public string FullUserName { get; set; }

        public bool AuthenticationFailed { get; set; }

        public User User { get; set; }

        public string AgencyName
        {
            get
            {
                return User != null ? User.AgencyName : null;
            }
        }

        public string UserName
        {
            get
            {
                return User != null ? User.UserName : null;
            }
        }

        public CAgency Agency
        {
            get
            {
                // While no agency has been cached, every access retries the lookup, including when
                // the previous lookup returned null.
                if (agency == null)
                {
                    if (AgencyName != null)
                    {
                        agency = Application.GetAgencyByName(AgencyName);
                    }
                }

                return agency;
            }
        }

        public PxeMessageProperties(OperationContext context)
        {
            stopwatch = new Stopwatch();
            // Started before any header parsing, so the elapsed time includes building these
            // properties.
            stopwatch.Start();
            Action = context.IncomingMessageHeaders.Action;
            SessionKey = MessageHeaderHelper.GetHeaderValue(
                context.IncomingMessageHeaders, "PxeSessionId");
            MachineName = MessageHeaderHelper.GetHeaderValue(
                context.IncomingMessageHeaders, "MachineName");
            RemoteAddress =
                ((RemoteEndpointMessageProperty)
                    context.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]).Address;
            SpecialRole = MessageHeaderHelper.GetHeaderValue(
                context.IncomingMessageHeaders, "SpecialRole");

            // Every claim set is scanned, and AuthenticationFailed is set if any of them holds the
            // invalid-user-name marker claim; it is never reset to false.
            var claimSets = context.ServiceSecurityContext.AuthorizationContext.ClaimSets;
            foreach (ClaimSet claimSet in claimSets)
            {
                if (
                    claimSet.ContainsClaim(
                        new Claim(
                            "http://TorveRio.com/InvalidUserNameClaim", true,
                            Rights.PossessProperty)))
                {
                    AuthenticationFailed = true;
                }

                foreach (Claim claim in claimSet)
                {
                    if (claim.ClaimType == ClaimTypes.Name)
                    {
                        // Only name claims with the PossessProperty right count; if several match,
                        // the last one scanned wins.
                        if (claim.Right == Rights.PossessProperty)
                        {
                            FullUserName = claim.Resource as string;
                        }
                    }
                }
            }

            // With no name claim, User stays null, so AgencyName, UserName and Agency all return
            // null.
            if (FullUserName != null)
            {
                User = User.FromFullUserName(FullUserName);
            }
        }

        /// <summary>
        /// The stopwatch is never stopped, so each call returns the time since construction.
        /// </summary>
        public long GetElapsedMilliseconds()
        {
            return stopwatch.ElapsedMilliseconds;
        }
    }
}
