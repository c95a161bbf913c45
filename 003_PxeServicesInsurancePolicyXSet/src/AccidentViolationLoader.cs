/*
 * Loads the accident and violation rows stored under one XSET header into a typed table. A
 * parameterized SELECT filtered by XSETHeaderID runs through the CDatabase. Each column's ordinal
 * is looked up once, and then each result row is copied into an AccidentViolationRow and added to
 * an XSetTable<AccidentViolationRow>. PolicyLoader.LoadXSetData creates this loader by its type
 * name when the policy's LOB lists it in PolicyLOBTable, and adds the returned table to the
 * XSetData it builds.
 */
using System.Data;
using System.Data.SqlClient;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
  public class AccidentViolationLoader : XSetTableLoaderBase
  {
    /// <summary>
    /// Returns a table with one row per matching database row, or an empty table when the header
    /// has no accident or violation records.
    /// </summary>
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      var table = new XSetTable<AccidentViolationRow>();

      // Each column named here is fetched again by name with GetOrdinal below, so renaming or
      // removing a column here means changing the matching lookup too.
      const string CMD =
        @"SELECT XSetID, ParentXSETID, LinkInd, FixedId, IterationNo, CompanyDrvId, VehicleId, AccViolationCd, AccViolationRecordTcd, AccViolationDesc, PlaceOfIncident, AccViolationDt, AccViolationTime, NumSurchargePoints, DamageTotalAmt, ConvictionDt, PaidLossDt, ExceptionCd, DrivingRecordCd, BIInd, PDInd
                FROM XSETAccidentViolation
                WHERE XSETHeaderID = @XSETHeaderID";

      var cmd = new SqlCommand(CMD);
      // The header id is passed as a typed Int parameter rather than being placed in the SQL text.
      var p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      p.Value = xsetHeaderID;

      // The using block disposes the reader when the loop ends, and also when a read throws
      // partway through.
      using (var reader = database.ExecuteReader(cmd))
      {
        // Ordinals are resolved once before the loop, so each row is read by index rather than by
        // repeating the name lookup.
        var iXSetID = reader.GetOrdinal("XSetID");
        var iParentXSETID = reader.GetOrdinal("ParentXSETID");
        var iLinkInd = reader.GetOrdinal("LinkInd");
        var iFixedId = reader.GetOrdinal("FixedId");
        var iIterationNo = reader.GetOrdinal("IterationNo");
        var iCompanyDrvId = reader.GetOrdinal("CompanyDrvId");
        var iVehicleId = reader.GetOrdinal("VehicleId");
        var iAccViolationCd = reader.GetOrdinal("AccViolationCd");
        var iAccViolationRecordTcd = reader.GetOrdinal("AccViolationRecordTcd");
        var iAccViolationDesc = reader.GetOrdinal("AccViolationDesc");
        var iPlaceOfIncident = reader.GetOrdinal("PlaceOfIncident");
        var iAccViolationDt = reader.GetOrdinal("AccViolationDt");
        var iAccViolationTime = reader.GetOrdinal("AccViolationTime");
        var iNumSurchargePoints = reader.GetOrdinal("NumSurchargePoints");
        var iDamageTotalAmt = reader.GetOrdinal("DamageTotalAmt");
        var iConvictionDt = reader.GetOrdinal("ConvictionDt");
        var iPaidLossDt = reader.GetOrdinal("PaidLossDt");
        var iExceptionCd = reader.GetOrdinal("ExceptionCd");
        var iDrivingRecordCd = reader.GetOrdinal("DrivingRecordCd");
        var iBIInd = reader.GetOrdinal("BIInd");
        var iPDInd = reader.GetOrdinal("PDInd");

        while (reader.Read())
        {
          var row = new AccidentViolationRow();
          // XSetID is the only column read with plain GetInt32, so it is treated as required. A
          // NULL there makes the read fail, while the other columns go through the nullable or
          // defaultable helpers.
          row.XSetID = reader.GetInt32(iXSetID);
          row.ParentXSETID = reader.GetNullableInt32(iParentXSETID);
          row.LinkInd = reader.GetNullableInt32(iLinkInd);
          row.FixedId = reader.GetDefaultableString(iFixedId);
          row.IterationNo = reader.GetNullableInt32(iIterationNo);
          row.CompanyDrvId = reader.GetNullableInt32(iCompanyDrvId);
          row.VehicleId = reader.GetNullableInt32(iVehicleId);
          row.AccViolationCd = reader.GetDefaultableString(iAccViolationCd);
          row.AccViolationRecordTcd = reader.GetDefaultableString(iAccViolationRecordTcd);
          row.AccViolationDesc = reader.GetDefaultableString(iAccViolationDesc);
          row.PlaceOfIncident = reader.GetDefaultableString(iPlaceOfIncident);
          row.AccViolationDt = reader.GetNullableDateTime(iAccViolationDt);
          // The time of the incident is kept as a string, separate from the date value read into
          // AccViolationDt.
          row.AccViolationTime = reader.GetDefaultableString(iAccViolationTime);
          // Surcharge points and damage total are both read as nullable decimals, not as integers.
          row.NumSurchargePoints = reader.GetNullableDecimal(iNumSurchargePoints);
          row.DamageTotalAmt = reader.GetNullableDecimal(iDamageTotalAmt);
          row.ConvictionDt = reader.GetNullableDateTime(iConvictionDt);
          row.PaidLossDt = reader.GetNullableDateTime(iPaidLossDt);
          row.ExceptionCd = reader.GetDefaultableString(iExceptionCd);
          row.DrivingRecordCd = reader.GetDefaultableString(iDrivingRecordCd);
          row.BIInd = reader.GetDefaultableString(iBIInd);
          row.PDInd = reader.GetDefaultableString(iPDInd);

          table.Add(row);
        }
      }
      return table;
    }
  }
}
