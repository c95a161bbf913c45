/*
 * Reads the XSETCareCustodyControlInfo records for one XSET header and turns each record into a
 * CareCustodyControlInfoRow. Load builds a parameterized query and runs it through the supplied
 * CDatabase. It looks up each column's position once, then copies every record into a new row
 * object and adds it to a typed table. That table is returned through the XSetTableBase type that
 * the loader base declares.
 */
using System.Data;
using System.Data.SqlClient;
using PxeServices;
using SISNetUtilities;

namespace PxeServices.Insurance.Policy.XSet
{
    public class CareCustodyControlInfoLoader : XSetTableLoaderBase
    {
        public override XSetTableBase Load(CDatabase database, int xsetHeaderID)
        {
            XSetTable<CareCustodyControlInfoRow> careCustodyControlInfoRow = new XSetTable<CareCustodyControlInfoRow>();
            // The select list decides which columns the reader exposes. Each name here must also
            // appear in a GetOrdinal call below, or that lookup fails at run time.
            SqlCommand cmd = new SqlCommand(
                @"SELECT XSetID, LinkInd, RefXSETID, PKGRefXSETID, PropertyTcd, PropertyVal, HeldHarmlessInd, SubrogationWaiverInd, NamedInsInd, OtherContractualLiabInd, TotalArea, CCCDesc
                FROM XSETCareCustodyControlInfo
                WHERE XSETHeaderID = @XSETHeaderID");

            SqlParameter p;
            // The header ID is bound as a typed Int parameter rather than pasted into the SQL
            // text, so it only acts as the WHERE filter value.
            p = cmd.Parameters.Add("@XSETHeaderID", SqlDbType.Int); p.Value = xsetHeaderID;

            using (IDataReader dr = database.ExecuteReader(cmd))
            {
                // Positions are resolved once, before the first Read, so the loop reads by index
                // instead of by name for every field. They follow the select list: XSetID is 0 and
                // CCCDesc is 11.
                int
                    XSetIDOrd = dr.GetOrdinal("XSetID"),
                    LinkIndOrd = dr.GetOrdinal("LinkInd"),
                    RefXSETIDOrd = dr.GetOrdinal("RefXSETID"),
                    PKGRefXSETIDOrd = dr.GetOrdinal("PKGRefXSETID"),
                    PropertyTcdOrd = dr.GetOrdinal("PropertyTcd"),
                    PropertyValOrd = dr.GetOrdinal("PropertyVal"),
                    HeldHarmlessIndOrd = dr.GetOrdinal("HeldHarmlessInd"),
                    SubrogationWaiverIndOrd = dr.GetOrdinal("SubrogationWaiverInd"),
                    NamedInsIndOrd = dr.GetOrdinal("NamedInsInd"),
                    OtherContractualLiabIndOrd = dr.GetOrdinal("OtherContractualLiabInd"),
                    TotalAreaOrd = dr.GetOrdinal("TotalArea"),
                    CCCDescOrd =dr.GetOrdinal("CCCDesc");
                while(dr.Read())
                {
                    CareCustodyControlInfoRow r = new CareCustodyControlInfoRow();
                    // XSetID is read with plain GetInt32, while every other column goes through a
                    // nullable or defaultable helper, so a NULL XSetID makes the reader throw.
                    r.XSetID = dr.GetInt32(XSetIDOrd);
                    r.LinkInd = dr.GetNullableInt32(LinkIndOrd);
                    r.RefXSETID = dr.GetNullableInt32(RefXSETIDOrd);
                    r.PKGRefXSETID = dr.GetNullableInt32(PKGRefXSETIDOrd);
                    r.PropertyTcd = dr.GetDefaultableString(PropertyTcdOrd);
                    r.PropertyVal = dr.GetNullableDecimal(PropertyValOrd);
                    r.HeldHarmlessInd = dr.GetDefaultableString(HeldHarmlessIndOrd);
                    r.SubrogationWaiverInd = dr.GetDefaultableString(SubrogationWaiverIndOrd);
                    r.NamedInsInd = dr.GetDefaultableString(NamedInsIndOrd);
                    r.OtherContractualLiabInd = dr.GetDefaultableString(OtherContractualLiabIndOrd);
                    r.TotalArea = dr.GetNullableInt32(TotalAreaOrd);
                    r.CCCDesc = dr.GetDefaultableString(CCCDescOrd);
                    careCustodyControlInfoRow.Add(r);
                }
            }
            // If no record matches, the loop never runs and an empty table is returned, not null.
            return careCustodyControlInfoRow;
        }
    }
}
