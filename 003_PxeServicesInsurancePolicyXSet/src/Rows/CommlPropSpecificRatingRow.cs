/*
 * Holds one flat record of two rates, a multiplier, a published percentage, a symbol string and a
 * date for DataContractSerializer, each a DataMember named after its property.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlPropSpecificRatingRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public decimal? BldgRt { get; set; }
    [DataMember] public decimal? PersonalPropertyRt { get; set; }
    [DataMember] public string Grp2Symbol { get; set; }
    [DataMember] public decimal? Grp2Multiplier { get; set; }
    [DataMember] public decimal? PublishedAtCoInsPct { get; set; }
    /// <summary>
    /// Nullable, so a missing date stays null instead of DateTime.MinValue.
    /// </summary>
    [DataMember] public DateTime? RtEffDt { get; set; }
  }
}
