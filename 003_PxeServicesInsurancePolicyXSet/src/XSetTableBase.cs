using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// One table of a policy's XSet, as a loader returns it
  /// </summary>
  [DataContract]
  public abstract class XSetTableBase
  {
  }
}
