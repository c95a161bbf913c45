/*
 * Loads the XSETNameInfo rows for one XSet header, copying 32 columns per record into a
 * NameInfoRow, and collects them in an XSetTable. Each row carries three nullable links:
 * ParentXSETID, VRefXSETID and PkgRefXSETID. Load builds one parameterized query and resolves
 * every ordinal before reading. It then fills one row per record in reader order and returns the
 * table as XSetTableBase.
 */
using System.Data;
using System.Data.SqlClient;

namespace PxeServices.Insurance.Policy.XSet
{
	public class NameInfoLoader : XSetTableLoaderBase
	{
		public override XSetTableBase Load(SISNetUtilities.CDatabase database, int xsetHeaderID)
		{
			XSetTable<NameInfoRow> result = new XSetTable<NameInfoRow>();

			// The select list must name every column that GetOrdinal asks for below, or the lookup
			// throws before any row is read.
			SqlCommand command = new SqlCommand(@"SELECT XSetID, ParentXSETID, LinkInd, VRefXSETID, PkgRefXSETID, NameGrpCd, NameTcd, SupplementaryNameCd, NamePrefix, FName, MName, LName, NameSuffix, IndexName, LegalEntityCd, BirthDt, GenderCd, MaritalStatusCd, TaxIdTcd, TaxId, NonTaxIdTcd, NonTaxId, TitleRelationshipCd, RoleCd, FixedId, IterationNo, NameAddrCd, DataElement, GNAOther1, GNAOther2, GNAOther3, GNAOther4
                FROM XSETNameInfo
                WHERE XSETHeaderID = @XSETHeaderID");
			// The header ID is passed as an Int parameter, so it is never part of the SQL text.
			SqlParameter parameterXSETHeaderID = command.Parameters.Add("@XSETHeaderID", SqlDbType.Int);
			parameterXSETHeaderID.Value = xsetHeaderID;

			using(IDataReader reader = database.ExecuteReader(command))
			{
				// Looking up all 32 ordinals once keeps the per-row work to positional reads.
				int ordinalXSetID = reader.GetOrdinal("XSetID");
				int ordinalParentXSETID = reader.GetOrdinal("ParentXSETID");
				int ordinalLinkInd = reader.GetOrdinal("LinkInd");
				int ordinalVRefXSETID = reader.GetOrdinal("VRefXSETID");
				int ordinalPkgRefXSETID = reader.GetOrdinal("PkgRefXSETID");
				int ordinalNameGrpCd = reader.GetOrdinal("NameGrpCd");
				int ordinalNameTcd = reader.GetOrdinal("NameTcd");
				int ordinalSupplementaryNameCd = reader.GetOrdinal("SupplementaryNameCd");
				int ordinalNamePrefix = reader.GetOrdinal("NamePrefix");
				int ordinalFName = reader.GetOrdinal("FName");
				int ordinalMName = reader.GetOrdinal("MName");
				int ordinalLName = reader.GetOrdinal("LName");
				int ordinalNameSuffix = reader.GetOrdinal("NameSuffix");
				int ordinalIndexName = reader.GetOrdinal("IndexName");
				int ordinalLegalEntityCd = reader.GetOrdinal("LegalEntityCd");
				int ordinalBirthDt = reader.GetOrdinal("BirthDt");
				int ordinalGenderCd = reader.GetOrdinal("GenderCd");
				int ordinalMaritalStatusCd = reader.GetOrdinal("MaritalStatusCd");
				int ordinalTaxIdTcd = reader.GetOrdinal("TaxIdTcd");
				int ordinalTaxId = reader.GetOrdinal("TaxId");
				int ordinalNonTaxIdTcd = reader.GetOrdinal("NonTaxIdTcd");
				int ordinalNonTaxId = reader.GetOrdinal("NonTaxId");
				int ordinalTitleRelationshipCd = reader.GetOrdinal("TitleRelationshipCd");
				int ordinalRoleCd = reader.GetOrdinal("RoleCd");
				int ordinalFixedId = reader.GetOrdinal("FixedId");
				int ordinalIterationNo = reader.GetOrdinal("IterationNo");
				int ordinalNameAddrCd = reader.GetOrdinal("NameAddrCd");
				int ordinalDataElement = reader.GetOrdinal("DataElement");
				int ordinalGNAOther1 = reader.GetOrdinal("GNAOther1");
				int ordinalGNAOther2 = reader.GetOrdinal("GNAOther2");
				int ordinalGNAOther3 = reader.GetOrdinal("GNAOther3");
				int ordinalGNAOther4 = reader.GetOrdinal("GNAOther4");

				while(reader.Read())
				{
					NameInfoRow row = new NameInfoRow();

					// XSetID alone is read with plain GetInt32, so a NULL in it fails the load.
					// Every other column goes through a nullable or defaultable helper.
					row.XSetID = reader.GetInt32(ordinalXSetID);
					row.ParentXSETID = reader.GetNullableInt32( ordinalParentXSETID );
					row.LinkInd = reader.GetNullableInt32( ordinalLinkInd );
					// VRefXSETID and PkgRefXSETID sit beside ParentXSETID as separate nullable
					// ints, and nothing here checks them against each other.
					row.VRefXSETID = reader.GetNullableInt32( ordinalVRefXSETID );
					row.PkgRefXSETID = reader.GetNullableInt32( ordinalPkgRefXSETID );
					row.NameGrpCd = reader.GetDefaultableString( ordinalNameGrpCd );
					row.NameTcd = reader.GetDefaultableString( ordinalNameTcd );
					row.SupplementaryNameCd = reader.GetDefaultableString( ordinalSupplementaryNameCd );
					row.NamePrefix = reader.GetDefaultableString( ordinalNamePrefix );
					row.FName = reader.GetDefaultableString( ordinalFName );
					row.MName = reader.GetDefaultableString( ordinalMName );
					row.LName = reader.GetDefaultableString( ordinalLName );
					row.NameSuffix = reader.GetDefaultableString( ordinalNameSuffix );
					row.IndexName = reader.GetDefaultableString( ordinalIndexName );
					row.LegalEntityCd = reader.GetDefaultableString( ordinalLegalEntityCd );
					// BirthDt is the only date in this table and is read as a nullable DateTime.
					row.BirthDt = reader.GetNullableDateTime( ordinalBirthDt );
					row.GenderCd = reader.GetDefaultableString( ordinalGenderCd );
					row.MaritalStatusCd = reader.GetDefaultableString( ordinalMaritalStatusCd );
					row.TaxIdTcd = reader.GetDefaultableString( ordinalTaxIdTcd );
					// TaxId and NonTaxId are read as strings, each next to its own type code
					// column.
					row.TaxId = reader.GetDefaultableString( ordinalTaxId );
					row.NonTaxIdTcd = reader.GetDefaultableString( ordinalNonTaxIdTcd );
					row.NonTaxId = reader.GetDefaultableString( ordinalNonTaxId );
					row.TitleRelationshipCd = reader.GetDefaultableString( ordinalTitleRelationshipCd );
					row.RoleCd = reader.GetDefaultableString( ordinalRoleCd );
					row.FixedId = reader.GetDefaultableString( ordinalFixedId );
					// IterationNo is read as a nullable int, while FixedId, despite its name, is
					// read as a string.
					row.IterationNo = reader.GetNullableInt32( ordinalIterationNo );
					row.NameAddrCd = reader.GetDefaultableString( ordinalNameAddrCd );
					row.DataElement = reader.GetDefaultableString( ordinalDataElement );
					// The four GNAOther columns are plain strings, mapped one to one with no
					// combining.
					row.GNAOther1 = reader.GetDefaultableString( ordinalGNAOther1 );
					row.GNAOther2 = reader.GetDefaultableString( ordinalGNAOther2 );
					row.GNAOther3 = reader.GetDefaultableString( ordinalGNAOther3 );
					row.GNAOther4 = reader.GetDefaultableString( ordinalGNAOther4 );

					// Rows are added in reader order, and the query has no ORDER BY.
					result.Add(row);
				}
			}

			// A header with no name records returns an empty table, not null.
			return result;
		}
	}
}
