using System;
using System.ServiceModel;
using PxeServices.Security;

namespace PxeServices.Hosting
{
  /// <summary>
  /// Hosts a service for signed-in callers: each request is authenticated, authorized and logged
  /// </summary>
  public class TorveRioHost : ServiceHost
  {
    public TorveRioHost(Type serviceType, Uri[] baseAddresses)
      : base(serviceType, baseAddresses)
    {
      Authorization.ServiceAuthorizationManager = new Authorizor();
      PxeServiceBehavior.AddEndpoints(this, true);
    }
  }
}
