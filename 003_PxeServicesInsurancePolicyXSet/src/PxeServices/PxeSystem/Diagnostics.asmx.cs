namespace PxeServices.PxeSystem {
    using System.Web.Services;
    using PxeServices.Wcf;
    using System.ServiceModel;
    using System.ServiceModel.Activation;

    /// <summary>
    /// Diagnostic services
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(Namespace = "http://TorveRio.com")]
    public class Diagnostics : IDiagnostics
    {

        #region IDiagnostics Members

        /// <summary>Echos the text back to the caller.</summary>
        /// <param name="echoText">The text to echo.</param>
        /// <returns>The text echoed back.</returns>
        public string Echo(string echoText)
        {
            // Returns the argument unchanged, null included. The method does no database or file
            // work, so it only checks the service round trip.
            return echoText; // works for testing and the web service do not remove.
        }

        #endregion
    }
}
