/*
 * Builds a certificate PDF in a fixed order. The first query yields the IDs and form name that
 * every later step needs. The form's field values go into a name-to-text dictionary, two entries
 * come from the XSet's XML, the signature is fetched, and everything goes to the form renderer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using PhxCompS;
using SISXSetNet;

namespace PxeServices.Documents
{
    partial class Certificates
    {
        /// <summary>
        /// Prints the certificate that the document holds as a PDF: the form's fields from sFORM_GetCertificateInfo, the
        /// certificate holder and insurer (NAIC) that the certificate's XSet saved, and the agency's signature.
        /// Returns null when the document holds no certificate.
        /// </summary>
        public byte[] GetCertificatePDF(int owner, int objType, int docID, int versionRefID)
        {
            CallContext PxeContext = new CallContext();

            int certificateID, xsetHeaderID, vehicleID;
            string formName, locations, subLocations;

            // A parameterized query keeps docID out of the SQL text.
            SqlCommand cmd = new SqlCommand("SELECT CertificateID, XSetHeaderID, FormName, XSetVehicleID, XSetLocationIDs, XSetSubLocationIDs " +
                                            "FROM Certificate WHERE TFDocumentID = @TFDocumentID");
            cmd.Parameters.Add("@TFDocumentID", SqlDbType.Int).Value = docID;
            using (IDataReader dr = PxeContext.Agency.DatabaseProxy.ExecuteReader(cmd))
            {
                // With no certificate row for the document, it returns null before any other
                // lookup runs.
                if (!dr.Read())
                {
                    return null;
                }
                // CertificateID and XSetHeaderID use the plain getters, so a NULL there throws;
                // the other four columns fall back to "" or 0.
                certificateID = dr.GetInt32(0);
                xsetHeaderID = dr.GetInt32(1);
                formName = dr.GetDefaultableString(2);
                vehicleID = dr.GetDefaultableInt32(3);
                locations = dr.GetDefaultableString(4);
                subLocations = dr.GetDefaultableString(5);
            }

            Dictionary<string, string> fields = new Dictionary<string, string>();

            // The settings are the agency's own (level 0, key 0)
            string enterprisePrint = GetSettingInternal("Certificates\\EnterprisePrint", 0, 0);
            using (IDataReader info = GetCertificateFormInfo(certificateID, enterprisePrint, vehicleID, xsetHeaderID, locations, subLocations))
            {
                // Only the first row is read. Each column becomes a field keyed by its name; for
                // example, an int column CertNo holding 42 becomes fields["CertNo"] = "42", and a
                // NULL column becomes "".
                if (info.Read())
                {
                    for (int i = 0; i < info.FieldCount; i++)
                    {
                        // Indexer assignment overwrites instead of throwing, so if two columns
                        // share a name the later one wins.
                        fields[info.GetName(i)] = info.IsDBNull(i) ? "" : Convert.ToString(info.GetValue(i));
                    }
                }
            }

            // The XSet values are written after the form info, so CertHolderID and NAICID from the
            // XSet replace any same-named columns; with no GenericXML, the form info values stay.
            CXSet xset = OpenXSet(xsetHeaderID);
            if (xset.GenericXML != null)
            {
                // TrimStart drops leading whitespace first, so XML that begins with spaces and
                // then <SAVED still sets the flag passed to both helpers.
                bool isSaved = xset.GenericXML.TrimStart().StartsWith("<SAVED");
                fields["CertHolderID"] = GetCertHolderID(xset.GenericXML, isSaved);
                fields["NAICID"] = GetCompanyID(xset.GenericXML, isSaved);
            }

            // The signature's document ID comes from an agency-level setting, read with level 0
            // and key 0 like the one above.
            byte[] signature = GetSignatureFile(GetSettingInternal("Certificates\\SignatureTFDocumentID", 0, 0));

            // The renderer receives the form name read from the certificate row, the completed
            // field dictionary and the signature bytes, and its result is returned as is.
            return new CFormRenderer().RenderPDF(formName, fields, signature);
        }
    }
}
