/*
 * Reads insurance certificate data: stored file bytes by numeric document ID, field values from
 * XML in saved or grid-view shape, XSets created or rebuilt with their stored generic XML, and
 * stored-procedure rows for settings and certificate form details. Each method creates its own
 * CallContext and reaches the agency's file system or database proxy through it, so calls share no
 * state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

using PhxCompS;
using SISXSetNet;
using SISXSETData;

namespace PxeServices.Documents
{
    partial class Certificates
    {
        /// <summary>
        /// Returns the stored bytes for a numeric document ID, or null when anything fails,
        /// including an ID such as "abc" whose conversion throws inside the try.
        /// </summary>
        public Byte[] GetDocumentContent(string TFDocumentID) 
        {
            CallContext Data = new CallContext();
            PhxLibS.CTFileSystem fileSys = Data.Agency.TFileSystem;
            fileSys.Initialize();

            byte[] OutFileBytes;
            try
            {
                OutFileBytes = fileSys.GetContents(Convert.ToInt32(TFDocumentID), false);
            }
            catch (Exception)
            {
                OutFileBytes = null;
            }
            return OutFileBytes;
        }

        private byte[] GetSignatureFile(string signature_TFDocID)
        {
            // Get document data
            PhxCompS.CPolicy pol = new CPolicy();
            // An empty ID returns null without touching the file system, and a failed read also
            // comes back as null.
            if (signature_TFDocID != "")
            {
                return GetDocumentContent(signature_TFDocID);
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the text of the first element with Field="CertHolderID", found directly under
        /// the SAVED root for saved XML or inside the GENVIEW row columns otherwise. Returns an
        /// empty string when nothing matches, while malformed XML makes Parse throw.
        /// </summary>
        private string GetCertHolderID(string xml, bool isSaved)
        {
            XDocument doc = XDocument.Parse(xml);
            if (isSaved)
            {
                XElement n = System.Xml.XPath.Extensions.XPathSelectElement(doc, "SAVED/*[@Field=\"CertHolderID\"]");
                if (n != null)
                    return n.Value;
            }
            else
            {
                XElement n = System.Xml.XPath.Extensions.XPathSelectElement(doc, "GENVIEW/TABLE/ROWS/ROW/COLS/*[@Field=\"CertHolderID\"]");
                if (n != null)
                    return n.Value;
            }
            return string.Empty;   
        }

        /// <summary>
        /// Same lookup as GetCertHolderID but for the NAICID field, also returning an empty string
        /// when absent.
        /// </summary>
        private string GetCompanyID(string xml, bool isSaved)
        {
            XDocument doc = XDocument.Parse(xml);
            if (isSaved)
            {
                XElement n = System.Xml.XPath.Extensions.XPathSelectElement(doc, "SAVED/*[@Field=\"NAICID\"]");
                if (n != null)
                    return n.Value;
            }
            else
            {
                XElement n = System.Xml.XPath.Extensions.XPathSelectElement(doc, "GENVIEW/TABLE/ROWS/ROW/COLS/*[@Field=\"NAICID\"]");
                if (n != null)
                    return n.Value;
            }
            return string.Empty;   
        }

        /// <summary>
        /// Returns the new XSet straight from CXSETData without loading generic XML, unlike
        /// OpenXSet.
        /// </summary>
        private CXSet CreateNewXSet(string LOBCode)
        {
            CallContext PxeContext = new CallContext();

            // Get the access to the xset
            SISXSETData.CXSETData xsetData = new SISXSETData.CXSETData();
            // Create a new XSet, and use the LOBCode to set the long and short
            // description of the form

            return xsetData.CreateNewXSet(PxeContext.Agency, LOBCode, LOBCode);
        }

        /// <summary>
        /// Rebuilds an existing XSet, then overlays its GenericXML from the GenericXML table.
        /// Throws ApplicationException naming the ID when the build returns null.
        /// </summary>
        private CXSet OpenXSet(int XSetID)
        {
            CallContext PxeContext = new CallContext();

            CXSet xset;
            SISXSETData.CXSETData xsetData = new SISXSETData.CXSETData();

            xset = xsetData.BuildXSET(XSetID, PxeContext.Agency);

            if (xset == null)
            {
                throw new ApplicationException("SISXSetData.CXSETData.BuildXSET() unexpectedly returned nothing. Check XSET tables for XSet ID " + XSetID + ".");
            }

            // ISNULL turns a NULL column into an empty string, so GetString below never sees
            // DBNull.
            SqlCommand activeXML = new SqlCommand("SELECT ISNULL(XML, '') AS XML FROM GenericXML WHERE XSetHeaderID = @XSetHeaderID");
            activeXML.Parameters.AddWithValue("@XSetHeaderID", XSetID);
            string certXml = string.Empty;
            using (IDataReader recData = PxeContext.Agency.DatabaseProxy.ExecuteReader(activeXML))
            {
                // Only the first row is read. With no rows, HasRows is false and certXml stays
                // empty.
                recData.Read();
                if (((System.Data.Common.DbDataReader)recData).HasRows)
                {
                    certXml = recData.GetString(recData.GetOrdinal("XML"));
                }
            }

            // Stored XML of four characters or fewer, including the empty default, leaves the
            // GenericXML from BuildXSET in place.
            if (certXml.Length > 4)
            {
                xset.GenericXML = certXml;
            }

            return xset;
        }

        /// <summary>
        /// Returns column 0 of the first row from sXE_GetSetting for the given level, key and path.
        /// A missing row throws with the path as the message, and the catch rewraps it, so a
        /// missing "A/B" surfaces as "Unable to get App setting value:A/B". Database errors are
        /// rewrapped the same way.
        /// </summary>
        private string GetSettingInternal(string path, int level, int contextKey)
        {
            CallContext PxeContext = new CallContext();
            bool found=false;
            string retVal=string.Empty ;
            try
            {
                SqlCommand cmd = new SqlCommand("sXE_GetSetting");

                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@ContextLevel", level);
                cmd.Parameters.AddWithValue("@ContextKey", contextKey);
                cmd.Parameters.AddWithValue("@Path", path);
                using (IDataReader recData = PxeContext.Agency.DatabaseProxy.ExecuteReader(cmd))
                {
                    if (recData.Read())
                    {
                        found = true;
                        retVal = recData.GetString(0);
                    }
                }
                if (!found )
                    throw new Exception(path);

                return retVal;
            }
            catch (Exception e)
            {
                throw new Exception("Unable to get App setting value:" + e.Message);
            }
        }

        /// <summary>
        /// Hands back the open reader from sFORM_GetCertificateInfo, so the caller must read and
        /// dispose it. Any error while building or running the command is rethrown as a plain
        /// Exception with a GetCertificateFormInfo prefix.
        /// </summary>
        private IDataReader GetCertificateFormInfo(int certificateID, string enterprisePrint, int vehicleID, int xsetHeaderID, string locations, string subLocations)
        {
            CallContext PxeContext = new CallContext();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "sFORM_GetCertificateInfo";
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@CertificateID", SqlDbType.Int);
                cmd.Parameters[cmd.Parameters.Count - 1].Value = certificateID;

                cmd.Parameters.Add("@Enterprise", SqlDbType.Bit);
                // enterprisePrint must be an integer string such as "0" or "1", and "1" becomes a
                // true bit. Text such as "yes" throws FormatException, which is rewrapped below.
                cmd.Parameters[cmd.Parameters.Count - 1].Value = Int32.Parse(enterprisePrint);

                cmd.Parameters.Add("@Template", SqlDbType.Bit);
                // Template is always sent as false.
                cmd.Parameters[cmd.Parameters.Count - 1].Value = false;

                cmd.Parameters.Add("@XSetVehicleID", SqlDbType.Int);
                cmd.Parameters[cmd.Parameters.Count - 1].Value = vehicleID;

                cmd.Parameters.Add("@XSetVehicleHeaderID", SqlDbType.Int);
                cmd.Parameters[cmd.Parameters.Count - 1].Value = xsetHeaderID;

                // The location and sub-location ID lists are sent as VarChar parameters sized to
                // 100 characters.
                cmd.Parameters.Add("@XSetLocationIDs", SqlDbType.VarChar, 100);
                cmd.Parameters[cmd.Parameters.Count - 1].Value = locations;

                cmd.Parameters.Add("@XSetSubLocationIDs", SqlDbType.VarChar, 100);
                cmd.Parameters[cmd.Parameters.Count - 1].Value = subLocations;

                return PxeContext.Agency.DatabaseProxy.ExecuteReader(cmd);
            }
            catch (Exception e)
            {
                throw new Exception("GetCertificateFormInfo: Unable to retrieve Certificate Form Information:" + e.Message);
            }
        }
    }
}
