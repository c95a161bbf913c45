using System.ServiceModel;
using System.ServiceModel.Channels;

namespace PxeServices.Wcf
{
  /// <summary>
  /// Reads and writes the plain string headers (PxeSessionId, MachineName, SpecialRole) of the current call's messages
  /// </summary>
  public static class MessageHeaderHelper
  {
    public const string Namespace = "http://TorveRio.com";

    /// <summary>
    /// Returns the value of the header of this name, or null when the message has none.
    /// </summary>
    public static string GetHeaderValue(MessageHeaders headers, string name)
    {
      int index = headers.FindHeader(name, Namespace);
      return index < 0 ? null : headers.GetHeader<string>(index);
    }

    public static string GetHeaderValue(string name)
    {
      return GetHeaderValue(OperationContext.Current.IncomingMessageHeaders, name);
    }

    /// <summary>
    /// Adds the header to the reply of the current call.
    /// </summary>
    public static void SetHeaderValue(string name, string value)
    {
      OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(name, Namespace, value));
    }
  }
}
