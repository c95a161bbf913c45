/*
 * Installed only on signed-in hosts, runs around every request. On receipt it reads the HTTP Basic
 * credentials, has the Authenticator turn them into authorization policies, sets the request's
 * security context from them and asks the host's ServiceAuthorizationManager whether to go on. It
 * logs the request and returns its PxeMessageProperties, which WCF hands back to BeforeSendReply
 * to log the reply.
 */
using System;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.IdentityModel.Tokens;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Text;
using PxeServices.Security;

namespace PxeServices.Wcf
{
  /// <summary>
  /// Signs in the caller of each request, lets the Authorizor check it and logs the request and its reply. The caller
  /// sends agency\user and password as the request's HTTP Basic authorization.
  /// </summary>
  public class PxeMessageInspector : IDispatchMessageInspector
  {
    public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
    {
      // Null means no usable credentials; the request then carries an anonymous context and the
      // authorization check decides.
      var policies = Authenticate(request);
      request.Properties.Security = new SecurityMessageProperty
      {
        ServiceSecurityContext = policies == null ? ServiceSecurityContext.Anonymous : new ServiceSecurityContext(policies)
      };

      var context = OperationContext.Current;
      // TorveRioHost, the only host that adds this inspector, installs an Authorizor as this
      // manager.
      if (!context.EndpointDispatcher.DispatchRuntime.ServiceAuthorizationManager.CheckAccess(context, ref request))
      {
        // Throwing here stops the request before the operation runs.
        throw new FaultException("Access is denied.");
      }

      var properties = (PxeMessageProperties)request.Properties[PxeMessageProperties.Name];
      Logger.LogRequest(properties);
      // Whatever is returned comes back as correlationState in BeforeSendReply.
      return properties;
    }

    public void BeforeSendReply(ref Message reply, object correlationState)
    {
      // The reply is logged against the same properties that logged its request, with whether it
      // is a fault.
      Logger.LogResponse((PxeMessageProperties)correlationState, reply.IsFault);
    }

    private static ReadOnlyCollection<IAuthorizationPolicy> Authenticate(Message request)
    {
      object property;
      // A request that did not come over HTTP has no such property and is treated as anonymous.
      if (!request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
      {
        return null;
      }
      var authorization = ((HttpRequestMessageProperty)property).Headers["Authorization"];
      if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
      {
        return null;
      }
      var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(new[] { ':' }, 2);
      return new Authenticator().ValidateToken(new UserNameSecurityToken(credentials[0], credentials.Length > 1 ? credentials[1] : ""));
    }
  }
}
