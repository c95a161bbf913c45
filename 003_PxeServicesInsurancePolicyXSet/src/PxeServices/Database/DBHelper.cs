/*
 * Opens the PHXSYS system database on the configured database server through the secured-database
 * helper.
 */
using System.Data.SqlClient;

namespace PxeServices.Database
{
    static class DBHelper
    {
        static public SISNetUtilities.CDatabase GetSystemDatabase() 
        {

            string server = SISNetUtilities.CServerSettings.DatabaseServer;
            SISNetUtilities.CDatabase DBase = PhxLibS.CDBSecure.GetSecuredDatabase(server, "PHXSYS");
            return DBase;
        }
    }
}
