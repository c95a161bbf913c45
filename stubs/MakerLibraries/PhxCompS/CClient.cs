// Stand-in for the maker's PhxCompS.CClient, the client component: the HTML summary of a profile from the agency's data.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Net;
using System.Text;
using PhxLibS;

namespace PhxCompS
{
  public class CClient
  {
    private readonly CAgency agency;
    private readonly int employeeId;

    public CClient(CAgency agency, int employeeId)
    {
      this.agency = agency;
      this.employeeId = employeeId;
    }

    /// <summary>
    /// Returns the summary of the profile of this class type ("C" client, "K" contact, "I" individual, "PR" prospect) as
    /// HTML: its name, class and code, mailing address, phones and e-mail addresses, and policies with their companies,
    /// whose names come back in iconCompanyNames (", " between them). Empty when the entity has no such profile or the
    /// employee may not see it.
    /// </summary>
    public string GetProfileSummaryHtml(int entityId, int profileId, string profileClassType, ref string iconCompanyNames)
    {
      iconCompanyNames = "";
      var html = new StringBuilder();
      var cmd = new SqlCommand(@"SELECT dbo.fSYS_FullName(P.FName, P.MName, P.LName) AS FullName, PC.ClassName, P.Code, A.Addr1, A.Addr2, A.City,
          A.StateCode, A.ZipCode
        FROM dbo.Profile P INNER JOIN dbo.ProfileClassLookup L ON L.ProfileID = P.ProfileID
          INNER JOIN dbo.ProfileClass PC ON PC.ProfileClassID = L.ProfileClassID
          LEFT JOIN dbo.Address A ON A.ProfileID = P.ProfileID AND A.AddressTypeID = 1
        WHERE P.ProfileID = @ProfileID AND P.EntityID = @EntityID AND UPPER(PC.ClassType) = UPPER(@ClassType)
          AND (dbo.fSYS_UserPermission(@EntityID, @EmployeeID, P.ProfileID, NULL) = 1 OR @EmployeeID = 0)
        ORDER BY A.AddressID");
      cmd.Parameters.Add("@ProfileID", SqlDbType.Int).Value = profileId;
      cmd.Parameters.Add("@EntityID", SqlDbType.Int).Value = entityId;
      cmd.Parameters.Add("@ClassType", SqlDbType.VarChar).Value = profileClassType ?? "";
      cmd.Parameters.Add("@EmployeeID", SqlDbType.Int).Value = employeeId;
      using (var reader = agency.DatabaseProxy.ExecuteReader(cmd))
      {
        if (!reader.Read())
        {
          return "";
        }
        html.Append("<div class=\"profile-summary\">");
        html.Append("<h1>").Append(Text(reader, "FullName")).Append("</h1>");
        html.Append("<p>").Append(Text(reader, "ClassName"));
        if (Text(reader, "Code").Length > 0)
        {
          html.Append(" ").Append(Text(reader, "Code"));
        }
        html.Append("</p>");
        var cityLine = (Text(reader, "City") + ", " + Text(reader, "StateCode") + " " + Text(reader, "ZipCode")).Trim(' ', ',');
        var address = new List<string> { Text(reader, "Addr1"), Text(reader, "Addr2"), cityLine }.FindAll(s => s.Length > 0);
        if (address.Count > 0)
        {
          html.Append("<p class=\"address\">").Append(string.Join("<br/>", address)).Append("</p>");
        }
      }

      cmd = new SqlCommand(@"SELECT T.Description, R.Value, R.Ext FROM dbo.RollodexMethod R
          INNER JOIN dbo.RollodexMethodType T ON T.RollodexMethodTypeID = R.RollodexMethodTypeID
        WHERE R.ProfileID = @ProfileID ORDER BY R.RollodexMethodTypeID, R.RollodexMethodID");
      cmd.Parameters.Add("@ProfileID", SqlDbType.Int).Value = profileId;
      AppendTable(html, "contacts", cmd, null, reader =>
      {
        var ext = reader.IsDBNull(reader.GetOrdinal("Ext")) ? 0 : reader.GetInt32(reader.GetOrdinal("Ext"));
        return new[] { Text(reader, "Description"), Text(reader, "Value") + (ext != 0 ? " x" + ext : "") };
      });

      var companies = new List<string>();
      cmd = new SqlCommand(@"SELECT PO.PolicyNo, PO.LOBCode, PO.EffDt, PO.ExpDt, PO.Status,
          dbo.fSYS_FullName(CP.FName, CP.MName, CP.LName) AS Company
        FROM dbo.Policy PO LEFT JOIN dbo.CompanyNAIC N ON N.CompanyNAICID = PO.CompanyNAICID LEFT JOIN dbo.Profile CP ON CP.ProfileID = N.ProfileID
        WHERE PO.ProfileID = @ProfileID ORDER BY PO.EffDt DESC, PO.PolicyID");
      cmd.Parameters.Add("@ProfileID", SqlDbType.Int).Value = profileId;
      AppendTable(html, "policies", cmd, new[] { "Policy", "Line", "Effective", "Expires", "Status", "Company" }, reader =>
      {
        var company = Text(reader, "Company");
        if (company.Length > 0 && !companies.Contains(company))
        {
          companies.Add(company);
        }
        return new[] { Text(reader, "PolicyNo"), Text(reader, "LOBCode"), Date(reader, "EffDt"), Date(reader, "ExpDt"), Text(reader, "Status"), company };
      });
      html.Append("</div>");

      iconCompanyNames = string.Join(", ", companies);
      return html.ToString();
    }

    // A table of the rows the command reads, each cell encoded; nothing when there are none.
    private void AppendTable(StringBuilder html, string cssClass, SqlCommand cmd, string[] headings, Func<IDataReader, string[]> cells)
    {
      var rows = new StringBuilder();
      using (var reader = agency.DatabaseProxy.ExecuteReader(cmd))
      {
        while (reader.Read())
        {
          rows.Append("<tr>");
          foreach (var cell in cells(reader))
          {
            rows.Append("<td>").Append(cell).Append("</td>");
          }
          rows.Append("</tr>");
        }
      }
      if (rows.Length == 0)
      {
        return;
      }
      html.Append("<table class=\"").Append(cssClass).Append("\">");
      if (headings != null)
      {
        html.Append("<tr>");
        foreach (var heading in headings)
        {
          html.Append("<th>").Append(heading).Append("</th>");
        }
        html.Append("</tr>");
      }
      html.Append(rows).Append("</table>");
    }

    private static string Text(IDataReader reader, string column)
    {
      var i = reader.GetOrdinal(column);
      return reader.IsDBNull(i) ? "" : WebUtility.HtmlEncode(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
    }

    private static string Date(IDataReader reader, string column)
    {
      var i = reader.GetOrdinal(column);
      return reader.IsDBNull(i) ? "" : reader.GetDateTime(i).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
    }
  }
}
