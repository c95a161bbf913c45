/*
 * Describes, as a WCF data contract, a new profile with its status, type, names, identifiers and
 * first e-mail address. Text members start empty and DOB starts at 1753-01-01 for objects built in
 * code.
 */
using System;
using System.Runtime.Serialization;

namespace PxeServices.PxeSystem
{
  /// <summary>
  /// A new client, contact or individual with its first e-mail address. Texts are empty and the date of birth is
  /// 1753-01-01 (none) until set.
  /// </summary>
  [DataContract]
  public class Profile
  {
    [DataMember]
    public int EntityID { get; set; }

    [DataMember]
    public int ProfileStatusID { get; set; }

    [DataMember]
    public int ProfileTypeID { get; set; }

    [DataMember]
    public bool ActiveInd { get; set; }

    /// <summary>
    /// DataContractSerializer does not run property initializers, so a deserialized Profile whose
    /// message lacks a member has null there, not "".
    /// </summary>
    [DataMember]
    public string Code { get; set; } = "";

    [DataMember]
    public string Prefix { get; set; } = "";

    [DataMember]
    public string FName { get; set; } = "";

    [DataMember]
    public string MName { get; set; } = "";

    [DataMember]
    public string LName { get; set; } = "";

    [DataMember]
    public string Salutation { get; set; } = "";

    [DataMember]
    public string CompanyName { get; set; } = "";

    [DataMember]
    public string SortName { get; set; } = "";

    [DataMember]
    public string Title { get; set; } = "";

    [DataMember]
    public string Gender { get; set; } = "";

    [DataMember]
    public string MaritalStatus { get; set; } = "";

    /// <summary>
    /// 1753-01-01 is the earliest value of SQL Server's datetime type, so the default can be stored
    /// where DateTime.MinValue could not.
    /// </summary>
    [DataMember]
    public DateTime DOB { get; set; } = new DateTime(1753, 1, 1);

    [DataMember]
    public string TaxID { get; set; } = "";

    [DataMember]
    public string SSN { get; set; } = "";

    [DataMember]
    public string LicenseNo { get; set; } = "";

    [DataMember]
    public string Email { get; set; } = "";

    [DataMember]
    public string EmailDescription { get; set; } = "";

    /// <summary>
    /// A bool member missing from the message, or never set, stays false.
    /// </summary>
    [DataMember]
    public bool AllowAutoAdd { get; set; }

    [DataMember]
    public bool OptOut { get; set; }
  }
}
