/*
 * Sets up a service host: AddEndpoints gives it one SOAP endpoint per service contract and
 * registers this behavior, and WCF then calls ApplyDispatchBehavior when the host opens. That step
 * installs PxeErrorHandler on every channel dispatcher and, only for a signed-in host, a
 * PxeMessageInspector on each endpoint.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using PxeServices.Wcf;

namespace PxeServices.Hosting
{
  /// <summary>
  /// Gives a service host its endpoints and installs PxeErrorHandler and, for signed-in callers, the PxeMessageInspector
  /// </summary>
  public class PxeServiceBehavior : IServiceBehavior
  {
    /// <summary>
    /// Chosen by the host: true from TorveRioHost, false from AnonymousAccessHost.
    /// </summary>
    private readonly bool signedIn;

    private PxeServiceBehavior(bool signedIn)
    {
      this.signedIn = signedIn;
    }

    /// <summary>
    /// Adds a SOAP endpoint at the base address for each service contract that the service implements.
    /// </summary>
    public static void AddEndpoints(ServiceHost host, bool signedIn)
    {
      // The default quotas (65536 bytes per message) would reject large replies such as policies
      // or document chunks, so every limit is raised to int.MaxValue.
      var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
      binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
      binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
      // Only interfaces that carry [ServiceContract] themselves get an endpoint; a service
      // implementing IAgency and IDiagnostics gets two, both at the base address with an empty
      // relative address.
      foreach (var contract in host.Description.ServiceType.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)))
      {
        host.AddServiceEndpoint(contract, binding, "");
      }
      // Adding the behavior to the description is what makes WCF call ApplyDispatchBehavior when
      // the host opens.
      host.Description.Behaviors.Add(new PxeServiceBehavior(signedIn));
    }

    public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
    {
      foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
      {
        // Every channel dispatcher gets the error handler, whether or not the host is signed in.
        channelDispatcher.ErrorHandlers.Add(new PxeErrorHandler());
        // The filter ignores the endpoint: all endpoints get an inspector when signedIn is true,
        // none when it is false.
        foreach (var endpoint in channelDispatcher.Endpoints.Where(e => signedIn))
        {
          endpoint.DispatchRuntime.MessageInspectors.Add(new PxeMessageInspector());
        }
      }
    }

    public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
      Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
    {
    }

    public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
    {
    }
  }
}
