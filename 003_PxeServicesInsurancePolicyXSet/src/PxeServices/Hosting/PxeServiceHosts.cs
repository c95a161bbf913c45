using System;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace PxeServices.Hosting
{
  /// <summary>
  /// Factory class for creating service hosts that allow anonymous access.
  /// </summary>
  public class AnonymousAccessHostFactory : ServiceHostFactory
  {
    /// <summary>
    /// WCF calls this once per service activation when the endpoint's markup names this factory, so
    /// every host for that service gets anonymous access.
    /// </summary>
    protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
    {
      return new AnonymousAccessHost(serviceType, baseAddresses);
    }
  }

  /// <summary>
  /// Factory class for creating service hosts that use the TorveRio host
  /// </summary>
  public class TorveRioHostFactory : ServiceHostFactory
  {
    /// <summary>
    /// Same as above, but the service is hosted under the TorveRio host instead.
    /// </summary>
    protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
    {
      return new TorveRioHost(serviceType, baseAddresses);
    }
  }
}
