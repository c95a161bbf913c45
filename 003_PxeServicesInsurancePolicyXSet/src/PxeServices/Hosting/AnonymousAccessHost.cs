using System;
using System.ServiceModel;

namespace PxeServices.Hosting
{
  /// <summary>
  /// Hosts a service that anybody may call, on a SOAP endpoint for each of its contracts
  /// </summary>
  public class AnonymousAccessHost : ServiceHost
  {
    public AnonymousAccessHost(Type serviceType, Uri[] baseAddresses)
      : base(serviceType, baseAddresses)
    {
      PxeServiceBehavior.AddEndpoints(this, false);
    }
  }
}
