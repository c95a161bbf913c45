/*
 * Lets an operation write its reply so that an object reached from several places in the result is
 * serialized once and referred to elsewhere. Put on a service method, the attribute swaps the
 * operation's dispatch formatter for a Formatter that keeps the original for reading requests. For
 * replies, the Formatter builds a DataContractSerializer with reference preservation once and
 * hands it, with each result, to a Body that writes the wrapped reply.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace PxeServices.Insurance
{
  /// <summary>
  /// Makes an operation write its reply with a DataContractSerializer that preserves object references: an object that
  /// the reply holds in several places is written once and referred to from the others.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public class DataContractPreserveRefsAttribute : Attribute, IOperationBehavior
  {
    public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
    {
      // The existing formatter is kept inside the new one, so requests are read exactly as before.
      dispatch.Formatter = new Formatter(dispatch.Formatter, description);
    }

    public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
    {
    }

    public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
    {
    }

    public void Validate(OperationDescription description)
    {
    }

    /// <summary>
    /// Reads the request as the operation's own formatter does and writes the reply's result preserving references.
    /// </summary>
    private class Formatter : IDispatchMessageFormatter
    {
      private readonly IDispatchMessageFormatter inner;
      private readonly MessageDescription reply;
      private readonly DataContractSerializer serializer;

      public Formatter(IDispatchMessageFormatter inner, OperationDescription description)
      {
        this.inner = inner;
        // The reply is the operation's output message; First requires the operation description to
        // have one.
        reply = description.Messages.First(m => m.Direction == MessageDirection.Output);
        var result = reply.Body.ReturnValue;
        // The root element takes the return value's name and namespace; the arguments are the
        // known types, an unlimited object-graph size, extension data kept,
        // preserveObjectReferences true and no surrogate.
        serializer = new DataContractSerializer(result.Type, result.Name, result.Namespace, description.KnownTypes,
          int.MaxValue, false, true, null);
      }

      public void DeserializeRequest(Message message, object[] parameters)
      {
        inner.DeserializeRequest(message, parameters);
      }

      /// <summary>
      /// Only the return value is written; out and ref values in parameters are not part of the
      /// reply.
      /// </summary>
      public Message SerializeReply(MessageVersion version, object[] parameters, object result)
      {
        // With AddressingVersion.None, as in the Soap11 messages of a BasicHttpBinding, no action
        // is set on the message.
        var action = version.Addressing == AddressingVersion.None ? null : reply.Action;
        return Message.CreateMessage(version, action, new Body(reply.Body, serializer, result));
      }
    }

    private class Body : BodyWriter
    {
      private readonly MessageBodyDescription description;
      private readonly DataContractSerializer serializer;
      private readonly object result;

      public Body(MessageBodyDescription description, DataContractSerializer serializer, object result)
        : base(true)
      {
        this.description = description;
        this.serializer = serializer;
        this.result = result;
      }

      protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
      {
        // The result sits inside the operation's response wrapper element, as the default
        // formatter's wrapped replies do.
        writer.WriteStartElement(description.WrapperName, description.WrapperNamespace);
        serializer.WriteObject(writer, result);
        writer.WriteEndElement();
      }
    }
  }
}
