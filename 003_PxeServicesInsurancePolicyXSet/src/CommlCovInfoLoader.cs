/*
 * Loads the XSETCommlCovInfo rows for one XSet header into CommlCovInfoRow objects. A
 * parameterized SELECT is executed through CDatabase, and all 31 ordinals are resolved by name
 * before the loop. Each row is then mapped with a type-specific reader call. This loader uses six
 * read styles: GetInt32, GetNullableInt32, GetNullableInt16, GetNullableDateTime,
 * GetNullableDecimal and GetDefaultableString. Many columns come in numbered families (TypeOf,
 * MiscFactor, IndustryCd, YesNoInd, NumVal) that are copied as separate properties without
 * interpretation.
 */
using System.Data.SqlClient;
using System.Data;
using SISNetUtilities;
using System.ServiceModel;
using PhxCompS;

namespace PxeServices.Insurance.Policy.XSet
{
  public class CommlCovInfoLoader : XSetTableLoaderBase
  {
    public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
    {
      // Created before the query, so an empty result still returns a usable, empty table.
      XSetTable<CommlCovInfoRow> rows = new XSetTable<CommlCovInfoRow>();

      // IndustryCd4 and the NumVal4 pair sit after ReportingFormCd rather than next to their
      // numbered siblings. Ordinals are looked up by name, so that placement has no effect on
      // mapping.
      SqlCommand commlCovInfoCmd = new SqlCommand(@"SELECT XSetID, ParentXSetID, LinkInd, TypeOf1, TypeOf2, TypeOf3, MiscFactor1, MiscFactor2, MiscFactor3, MiscFactor4, MiscFactor5, MiscFactor6, IndustryCd1, IndustryCd2, IndustryCd3, SeqNo, GenericDt, DateTCd, YesNoInd1, YesNoInd2, NumVal1FmtCd, NumVal1, NumVal2FmtCd, NumVal2, NumVal3FmtCd, NumVal3, IndustryCd4, ReportingFormCd, NumVal4FmtCd, NumVal4, BMRate
                FROM XSETCommlCovInfo
                WHERE XSETHeaderID = @XSETHeaderID");

      // Binding the header ID as an Int parameter keeps the command text identical for every
      // header.
      SqlParameter xsetHeaderIDParm = commlCovInfoCmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
      xsetHeaderIDParm.Value = xsetHeaderID;

      using (IDataReader dataReader = database.ExecuteReader(commlCovInfoCmd))
      {
        int XSetIDOrdinal = dataReader.GetOrdinal("XSetID");
        // The column is spelled ParentXSetID here and ParentXSETID in some sibling tables. Each
        // loader's GetOrdinal string matches the spelling in its own SELECT list.
        int ParentXSetIDOrdinal = dataReader.GetOrdinal("ParentXSetID");
        int LinkIndOrdinal = dataReader.GetOrdinal("LinkInd");
        int TypeOf1Ordinal = dataReader.GetOrdinal("TypeOf1");
        int TypeOf2Ordinal = dataReader.GetOrdinal("TypeOf2");
        int TypeOf3Ordinal = dataReader.GetOrdinal("TypeOf3");
        int MiscFactor1Ordinal = dataReader.GetOrdinal("MiscFactor1");
        int MiscFactor2Ordinal = dataReader.GetOrdinal("MiscFactor2");
        int MiscFactor3Ordinal = dataReader.GetOrdinal("MiscFactor3");
        int MiscFactor4Ordinal = dataReader.GetOrdinal("MiscFactor4");
        int MiscFactor5Ordinal = dataReader.GetOrdinal("MiscFactor5");
        int MiscFactor6Ordinal = dataReader.GetOrdinal("MiscFactor6");
        int IndustryCd1Ordinal = dataReader.GetOrdinal("IndustryCd1");
        int IndustryCd2Ordinal = dataReader.GetOrdinal("IndustryCd2");
        int IndustryCd3Ordinal = dataReader.GetOrdinal("IndustryCd3");
        // SeqNo is resolved like any other column; its value is later read as a 16-bit integer,
        // not 32-bit.
        int SeqNoOrdinal = dataReader.GetOrdinal("SeqNo");
        int GenericDtOrdinal = dataReader.GetOrdinal("GenericDt");
        int DateTCdOrdinal = dataReader.GetOrdinal("DateTCd");
        int YesNoInd1Ordinal = dataReader.GetOrdinal("YesNoInd1");
        int YesNoInd2Ordinal = dataReader.GetOrdinal("YesNoInd2");
        int NumVal1FmtCdOrdinal = dataReader.GetOrdinal("NumVal1FmtCd");
        int NumVal1Ordinal = dataReader.GetOrdinal("NumVal1");
        int NumVal2FmtCdOrdinal = dataReader.GetOrdinal("NumVal2FmtCd");
        int NumVal2Ordinal = dataReader.GetOrdinal("NumVal2");
        int NumVal3FmtCdOrdinal = dataReader.GetOrdinal("NumVal3FmtCd");
        int NumVal3Ordinal = dataReader.GetOrdinal("NumVal3");
        int IndustryCd4Ordinal = dataReader.GetOrdinal("IndustryCd4");
        int ReportingFormCdOrdinal = dataReader.GetOrdinal("ReportingFormCd");
        int NumVal4FmtCdOrdinal = dataReader.GetOrdinal("NumVal4FmtCd");
        int NumVal4Ordinal = dataReader.GetOrdinal("NumVal4");
        int BMRateOrdinal = dataReader.GetOrdinal("BMRate");

        while (dataReader.Read())
        {
          CommlCovInfoRow row = new CommlCovInfoRow();

          // XSetID is read with plain GetInt32; every other column in this row goes through a
          // Nullable or Defaultable helper.
          row.XSetID = dataReader.GetInt32(XSetIDOrdinal);
          row.ParentXSetID = dataReader.GetNullableInt32(ParentXSetIDOrdinal);
          row.LinkInd = dataReader.GetNullableInt32(LinkIndOrdinal);
          row.TypeOf1 = dataReader.GetDefaultableString(TypeOf1Ordinal);
          row.TypeOf2 = dataReader.GetDefaultableString(TypeOf2Ordinal);
          row.TypeOf3 = dataReader.GetDefaultableString(TypeOf3Ordinal);
          // MiscFactor1 through MiscFactor6 are six independent nullable decimals; no one value
          // depends on another.
          row.MiscFactor1 = dataReader.GetNullableDecimal(MiscFactor1Ordinal);
          row.MiscFactor2 = dataReader.GetNullableDecimal(MiscFactor2Ordinal);
          row.MiscFactor3 = dataReader.GetNullableDecimal(MiscFactor3Ordinal);
          row.MiscFactor4 = dataReader.GetNullableDecimal(MiscFactor4Ordinal);
          row.MiscFactor5 = dataReader.GetNullableDecimal(MiscFactor5Ordinal);
          row.MiscFactor6 = dataReader.GetNullableDecimal(MiscFactor6Ordinal);
          row.IndustryCd1 = dataReader.GetDefaultableString(IndustryCd1Ordinal);
          row.IndustryCd2 = dataReader.GetDefaultableString(IndustryCd2Ordinal);
          row.IndustryCd3 = dataReader.GetDefaultableString(IndustryCd3Ordinal);
          // SeqNo is stored as given. The loader neither orders the table by it nor checks for
          // gaps or duplicates.
          row.SeqNo = dataReader.GetNullableInt16(SeqNoOrdinal);
          // GenericDt and DateTCd are read into separate properties: one as a nullable DateTime,
          // one as a string. The loader does not link them.
          row.GenericDt = dataReader.GetNullableDateTime(GenericDtOrdinal);
          row.DateTCd = dataReader.GetDefaultableString(DateTCdOrdinal);
          row.YesNoInd1 = dataReader.GetDefaultableString(YesNoInd1Ordinal);
          row.YesNoInd2 = dataReader.GetDefaultableString(YesNoInd2Ordinal);
          row.NumVal1FmtCd = dataReader.GetDefaultableString(NumVal1FmtCdOrdinal);
          // Each NumValN decimal sits beside its NumValNFmtCd string. The loader stores both
          // halves of every pair but applies no format.
          row.NumVal1 = dataReader.GetNullableDecimal(NumVal1Ordinal);
          row.NumVal2FmtCd = dataReader.GetDefaultableString(NumVal2FmtCdOrdinal);
          row.NumVal2 = dataReader.GetNullableDecimal(NumVal2Ordinal);
          row.NumVal3FmtCd = dataReader.GetDefaultableString(NumVal3FmtCdOrdinal);
          row.NumVal3 = dataReader.GetNullableDecimal(NumVal3Ordinal);
          row.IndustryCd4 = dataReader.GetDefaultableString(IndustryCd4Ordinal);
          row.ReportingFormCd = dataReader.GetDefaultableString(ReportingFormCdOrdinal);
          row.NumVal4FmtCd = dataReader.GetDefaultableString(NumVal4FmtCdOrdinal);
          row.NumVal4 = dataReader.GetNullableDecimal(NumVal4Ordinal);
          // BMRate is read as a nullable 32-bit integer, unlike the decimal NumVal and MiscFactor
          // columns.
          row.BMRate = dataReader.GetNullableInt32(BMRateOrdinal);

          // Rows are appended in reader order; the query has no ORDER BY, so that order is
          // whatever the database returns.
          rows.Add(row);
        }
      }

      return rows;
    }
  }
}
