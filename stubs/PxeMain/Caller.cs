// Part of the pxemain stand-in: a caller of the back end's services. It sends agency\user and password as HTTP Basic
// authorization, this machine's name and the caller's session with each request, and keeps the session of the reply.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;

namespace PxeMain
{
  public class Caller : IEndpointBehavior, IClientMessageInspector
  {
    private const string Namespace = "http://TorveRio.com";

    public string FullUserName, Password, SessionKey;

    /// <summary>Calls an operation of the service at this address through a channel of the contract.</summary>
    public object Call(string address, Type contract, Func<object, object> call)
    {
      var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
      binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
      binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
      var factory = (ChannelFactory)Activator.CreateInstance(typeof(ChannelFactory<>).MakeGenericType(contract), binding, new EndpointAddress(address));
      factory.Endpoint.Behaviors.Add(this);
      var channel = (IClientChannel)factory.GetType().GetMethod("CreateChannel", Type.EmptyTypes).Invoke(factory, null);
      try
      {
        return call(channel);
      }
      finally
      {
        channel.Abort();
      }
    }

    public object BeforeSendRequest(ref Message request, IClientChannel channel)
    {
      var http = new HttpRequestMessageProperty();
      if (FullUserName != null)
      {
        http.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(FullUserName + ":" + Password));
      }
      request.Properties[HttpRequestMessageProperty.Name] = http;
      request.Headers.Add(MessageHeader.CreateHeader("MachineName", Namespace, Environment.MachineName));
      if (SessionKey != null)
      {
        request.Headers.Add(MessageHeader.CreateHeader("PxeSessionId", Namespace, SessionKey));
      }
      return null;
    }

    public void AfterReceiveReply(ref Message reply, object correlationState)
    {
      var index = reply.Headers.FindHeader("PxeSessionId", Namespace);
      SessionKey = index < 0 ? null : reply.Headers.GetHeader<string>(index);
    }

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) => clientRuntime.MessageInspectors.Add(this);

    public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

    public void Validate(ServiceEndpoint endpoint) { }
  }
}
