using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// A policy's XSet: its header fields and the tables that its line of business loads
  /// </summary>
  [DataContract]
  public class XSetData
  {
    [DataMember]
    public string CompanyID { get; set; }

    [DataMember]
    public string ControllingStateCd { get; set; }

    [DataMember]
    public string LOBTypeCd { get; set; }

    [DataMember]
    public int LastId { get; set; }

    [DataMember]
    public List<XSetTableBase> Tables { get; set; } = new List<XSetTableBase>();

    public void AddTable(XSetTableBase table)
    {
      Tables.Add(table);
    }
  }
}
