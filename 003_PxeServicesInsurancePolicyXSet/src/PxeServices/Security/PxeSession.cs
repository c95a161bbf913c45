using System;

namespace PxeServices.Security
{
  /// <summary>
  /// The session of the request that this thread serves
  /// </summary>
  public class PxeSession
  {
    [ThreadStatic]
    private static PxeSession current;

    public static PxeSession Current
    {
      get { return current; }
      set { current = value; }
    }
  }
}
