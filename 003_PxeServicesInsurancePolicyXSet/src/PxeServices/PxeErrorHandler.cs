using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace PxeServices
{
    /// <summary>
    /// WCF error handler that turns exceptions other than FaultException into a typed
    /// PxeServiceFault reply.
    /// </summary>
    public class PxeErrorHandler : IErrorHandler
    {      
        public bool HandleError(Exception error)
        {
            // Returning false tells WCF the error is not fully handled, so other handlers and
            // WCF's own processing still run.
            return false; //allows futher processing of exception            
        }

        /// <summary>
        /// FaultExceptions pass through unchanged, so faults thrown on purpose reach the caller as
        /// they were raised.
        /// </summary>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            //avoid re-raising unhandled FaultExceptions
            if(!(error is FaultException))
            {
                System.ServiceModel.Channels.MessageFault messageFault = null;
                PxeServiceFault ourFault = null;

                //create fault object
                ourFault = new PxeServiceFault();
                // Reason carries only the exception's message text.
                ourFault.Reason = error.Message;

                // Every wrapped error gets the same fixed reason text and the code
                // ApplicationFault. Only Reason varies.
                var ourError = new FaultException<PxeServiceFault>(ourFault, "Something bad happened", new FaultCode("ApplicationFault"));

                //create message fault
                messageFault = ourError.CreateMessageFault();
                
                //create fault message
                fault = Message.CreateMessage(version, messageFault, "http://services.example/fault");
            }
        }
    }
}
