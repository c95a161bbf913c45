namespace PxeServices.Security
{
  /// <summary>
  /// A user of an agency, whose full name is written agency\user
  /// </summary>
  public class User
  {
    public string AgencyName { get; set; }

    public string UserName { get; set; }

    /// <summary>
    /// Returns null when the name is not of the form agency\user.
    /// </summary>
    public static User FromFullUserName(string fullUserName)
    {
      var parts = (fullUserName ?? "").Split('\\');
      if (parts.Length != 2 || parts[0].Length == 0 || parts[1].Length == 0)
      {
        return null;
      }
      return new User { AgencyName = parts[0], UserName = parts[1] };
    }
  }
}
