using System.Runtime.Serialization;
using PxeServices.Insurance.Policy.XSet;

namespace PxeServices.Insurance.Policy
{
  /// <summary>
  /// A policy version with its XSet data
  /// </summary>
  [DataContract]
  public class Policy
  {
    public Policy(XSetData xsetData)
    {
      XSetData = xsetData;
    }

    [DataMember]
    public XSetData XSetData { get; set; }

    [DataMember]
    public string WritingCompanyName { get; set; }
  }
}
