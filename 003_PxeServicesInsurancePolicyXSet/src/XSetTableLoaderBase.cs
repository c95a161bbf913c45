using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
  /// <summary>
  /// Provides functionality specific to loading data for a specific LOB
  /// </summary>
  public abstract class XSetTableLoaderBase
  {
    /// <summary>
    /// Implementations need a public parameterless constructor, because PolicyLoader creates them
    /// by type name.
    /// </summary>
    public abstract XSetTableBase Load(CDatabase database, int xsetHeaderID);
  }
}
