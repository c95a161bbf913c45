/*
 * Bridges a binary legacy protocol into this service. A static constructor builds one
 * CPHXValidation and one CPhxDispatcher, and every call shares them. CallLegacyProc wraps each
 * incoming byte array in a CPhxResponse tied to the validator, stamps it with the server name, the
 * request-logging flag and the caller's address, and has it produce the reply bytes through the
 * shared dispatcher. The logging flag is read from appSettings once at type initialization for the
 * dispatcher and again on every call for the response.
 */
namespace PxeServices.PxeSystem {
    using System;
    using System.Web;

    using PhxCompS;
    using PhxLibS;
    using SISNetUtilities;
    using PxeServices.Wcf;
    using System.ServiceModel;
    using System.ServiceModel.Activation;

    /// <summary>
    /// Forwards legacy requests to the legacy dispatcher
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(Namespace = "http://TorveRio.com")]
    public class Legacy : ILegacy
    {
        /// <summary>
        /// Name of the appSettings key that GetNetworkStatisticsSetting reads.
        /// </summary>
        const string LOGREQUESTSETTING = "requestLogging";
        private static CPHXValidation mclsValidator;
        private static CPhxDispatcher mclsDispatcher;

        /// <summary>
        /// Runs once per process, before Legacy is first used. If Open or Load throws here, the
        /// type fails to initialize and every later call into Legacy fails too.
        /// </summary>
        static Legacy()
        {
            // create the validator
            mclsValidator = new CPHXValidation();
            mclsValidator.ServerDirectory = CServerSettings.ServerFolder;
            mclsValidator.StaMode = false;
            mclsValidator.Open(CServerSettings.DatabaseServer, 20);

            mclsDispatcher = new CPhxDispatcher();
            // The object map file is found relative to the server folder: one level up, then under
            // IISService\Bin.
            mclsDispatcher.Load(System.IO.Path.Combine(CServerSettings.ServerFolder, @"..\IISService\Bin\PHXObjects.xml"));
            mclsDispatcher.EnableNetworkStatistics = GetNetworkStatisticsSetting();
        }

        #region ILegacy Members

        public byte[] CallLegacyProc(byte[] bytaLegacyRequest)
        {
            CPhxResponse clsResponse;

            // get the response
            clsResponse = new CPhxResponse(bytaLegacyRequest, mclsValidator);
            clsResponse.ServerName = mclsValidator.ServerName;
            clsResponse.LogStatistics = GetNetworkStatisticsSetting();
            // GetCallerAddress supplies the remote address, or the text (unknown) when WCF exposes
            // no remote endpoint property for the call.
            clsResponse.RemoteIP = GetCallerAddress();
            byte[] bytaResponse = clsResponse.GetPhxResponseData(mclsDispatcher);
            return bytaResponse;
        }

        private string GetCallerAddress()
        {
            System.ServiceModel.OperationContext oc = System.ServiceModel.OperationContext.Current;
            if (oc != null)
            {
                var mp = oc.IncomingMessageProperties;
                if (mp != null)
                {
                    var ep = mp[System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name] as System.ServiceModel.Channels.RemoteEndpointMessageProperty;
                    if (ep != null)
                    {
                        return ep.Address;
                    }
                }
            }
            return "(unknown)";
        }

        // Determines whether the LOGREQUESTSETTING is present in the web.config file with a "true" value.
        // If the value is missing or malformed, then the call returns false.
        private static bool GetNetworkStatisticsSetting()
        {
            try
            {
                string requestLoggingSetting = System.Configuration.ConfigurationManager.AppSettings[LOGREQUESTSETTING];
                // bool.Parse accepts True or False in any letter case. A value such as yes throws
                // FormatException, which the empty catch turns into false.
                return !String.IsNullOrEmpty(requestLoggingSetting) && bool.Parse(requestLoggingSetting);
            }
            catch { }
            return false;
        }

        #endregion ILegacy Members
    }
}
