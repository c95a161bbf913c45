/*
 * Carries a CommlHiredBorrowed record made only of identifiers: XSetID, ParentXSETID, LinkInd and
 * PKGRefXSETID.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.Insurance.Policy.XSet
{
  [DataContract]
  public class CommlHiredBorrowedRow
  {
    [DataMember] public int XSetID { get; set; }
    [DataMember] public int? ParentXSETID { get; set; }
    [DataMember] public int? LinkInd { get; set; }
    [DataMember] public int? PKGRefXSETID { get; set; }
  }
}
