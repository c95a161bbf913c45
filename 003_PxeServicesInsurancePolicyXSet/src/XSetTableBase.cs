using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// One table of a policy's XSet, as a loader returns it
  /// </summary>
  [DataContract]
  [KnownType(nameof(KnownTypes))]
  public abstract class XSetTableBase
  {
    /// <summary>
    /// The tables that a policy may hold, for the serializer: an XSetTable of each row class.
    /// </summary>
    private static IEnumerable<Type> KnownTypes()
    {
      return typeof(XSetTableBase).Assembly.GetTypes()
        .Where(t => t.Namespace == typeof(XSetTableBase).Namespace && t.Name.EndsWith("Row") && t.IsDefined(typeof(DataContractAttribute), false))
        .Select(t => typeof(XSetTable<>).MakeGenericType(t));
    }
  }
}
