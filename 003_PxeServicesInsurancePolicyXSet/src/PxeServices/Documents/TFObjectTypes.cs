namespace PxeServices.Documents
{
  /// <summary>
  /// The kinds of object that a document (or a note) belongs to
  /// </summary>
  public enum TFObjectTypes
  {
    Client = 0,
    Claim = 2,
    Policy = 3,
    StatusBan = 12,
    Service = 13,
    Contact = 14,
    Individual = 15,
    Prospect = 16,
    Submission = 17
  }
}
