/*
 * Defines a serializable record for one client note and a list type for returning many. Each
 * property is a DataMember, so renaming one changes its name on the wire.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  /// <summary>
  /// One of a client's notes
  /// </summary>
  [DataContract]
  public class ClientNote
  {
    [DataMember]
    public int NoteID { get; set; }

    [DataMember]
    public string NoteTitle { get; set; }

    [DataMember]
    public string RefType { get; set; }

    [DataMember]
    public string NoteLink { get; set; }

    [DataMember]
    public DateTime AddDt { get; set; }

    [DataMember]
    public DateTime LastUpdateDt { get; set; }

    [DataMember]
    public string LastUpdateEmployeeName { get; set; }
  }

  /// <summary>
  /// CollectionDataContract gives the list a named collection contract, so service operations can
  /// return the notes as a type of their own.
  /// </summary>
  [CollectionDataContract]
  public class ClientNoteList : List<ClientNote>
  {
  }
}
