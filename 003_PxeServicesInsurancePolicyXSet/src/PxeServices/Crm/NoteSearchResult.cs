/*
 * Describes one note found by INotes.SimpleSearch: ID, type, title, link type and link, owner,
 * dates and last editor. It comes with the list type that search returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PxeServices.Crm
{
  [DataContract]
  public class NoteSearchResult
  {
    [DataMember] public int NoteID { get; set; }
    [DataMember] public string NoteType { get; set; }
    [DataMember] public string NoteTitle { get; set; }
    [DataMember] public string NoteLinkType { get; set; }
    [DataMember] public string NoteLink { get; set; }
    [DataMember] public string NoteOwnerName { get; set; }
    /// <summary>
    /// AddDt and LastUpdateDt are non-nullable, so they can't carry null; an unset date stays
    /// default(DateTime).
    /// </summary>
    [DataMember] public DateTime AddDt { get; set; }
    [DataMember] public DateTime LastUpdateDt { get; set; }
    [DataMember] public string LastUpdateEmployeeName { get; set; }
  }

  [CollectionDataContract]
  public class NoteSearchResultList : List<NoteSearchResult> { }
}
