using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// The rows that a loader reads from one XSET table
  /// </summary>
  [DataContract]
  public class XSetTable<T> : XSetTableBase
  {
    [DataMember]
    public List<T> Rows { get; set; } = new List<T>();

    public void Add(T row)
    {
      Rows.Add(row);
    }
  }
}
