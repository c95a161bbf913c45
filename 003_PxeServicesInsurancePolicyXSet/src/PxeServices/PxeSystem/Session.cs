/*
 * Ends server sessions. EndMySession takes the key from the PxeSessionId message header, which
 * Authorizor sets on each authorized call. EndSession drops any given key through the agency's
 * system database proxy.
 */
namespace PxeServices.PxeSystem {
    using System.Data.SqlClient;
    using PxeServices.Wcf;
    using System.ServiceModel.Activation;
    using System.ServiceModel;

    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(Namespace = "http://TorveRio.com")]
    class Session : ISession
    {
        public void EndMySession()
        {
            // If the header is absent, the call does nothing.
            string sessionKey = MessageHeaderHelper.GetHeaderValue("PxeSessionId");
            if (sessionKey != null)
            {
                EndSession(sessionKey);
            }
        }

        public void EndSession(string sessionKey)
        {
            CallContext context = new CallContext();
            PxeServices.Security.SessionManager.DropSession(context.Agency.SysDatabaseProxy, sessionKey);
        }
    }
}
