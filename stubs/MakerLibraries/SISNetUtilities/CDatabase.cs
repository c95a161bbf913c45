// Stand-in for the maker's SISNetUtilities.CDatabase, the SQL Server access class: it runs each SqlCommand on PostgreSQL
// through Npgsql, in the schema this database stands for, after a short adaptation of the T-SQL that the project sends.
// Procedures are PostgreSQL functions of the same name; one that returns SETOF refcursor gives one result set a cursor,
// and an OUTPUT parameter comes back as the result column of the same name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SISNetUtilities
{
  public class CDatabase
  {
    private readonly string connectionString;

    public CDatabase(string server, string schema)
    {
      // Tables resolve in the named schema, lower-cased as PostgreSQL folds unquoted names, then
      // in public; Enlist = false keeps each call out of any ambient transaction.
      connectionString = new NpgsqlConnectionStringBuilder(server) { SearchPath = schema.ToLowerInvariant() + ",public", Enlist = false }.ConnectionString;
    }

    public IDataReader ExecuteReader(SqlCommand cmd) => new CompatReader(Run(cmd));

    public IDataReader ExecuteReader(string sql) => ExecuteReader(new SqlCommand(sql));

    public void ExecuteNonQuery(SqlCommand cmd) => Run(cmd);

    public object ExecuteScalar(SqlCommand cmd)
    {
      var table = Run(cmd).FirstOrDefault();
      return table == null || table.Rows.Count == 0 ? null : table.Rows[0][0];
    }

    private List<DataTable> Run(SqlCommand cmd)
    {
      var tables = new List<DataTable>();
      using (var connection = new NpgsqlConnection(connectionString))
      {
        connection.Open();
        using (var transaction = connection.BeginTransaction())
        using (var command = new NpgsqlCommand(Adapt(cmd), connection, transaction))
        {
          foreach (SqlParameter p in cmd.Parameters)
          {
            command.Parameters.Add(ToNpgsql(p));
          }
          foreach (var table in Load(command))
          {
            if (table.Columns.Count == 1 && table.ExtendedProperties["refcursor"] != null)
            {
              foreach (DataRow row in table.Rows)
              {
                // A PostgreSQL refcursor lives only until its transaction ends, so each one is
                // fetched in the same transaction, before the commit below.
                using (var fetch = new NpgsqlCommand("FETCH ALL FROM \"" + row[0] + "\"", connection, transaction))
                {
                  tables.AddRange(Load(fetch));
                }
              }
            }
            else
            {
              tables.Add(table);
            }
          }
          transaction.Commit();
        }
      }
      // An OUTPUT parameter takes the value of the result column of its name.
      foreach (SqlParameter p in cmd.Parameters)
      {
        var name = p.ParameterName.TrimStart('@');
        // SQL Server returns OUTPUT values apart from the result sets; here they are read from the
        // first row of the first result set.
        if (p.Direction != ParameterDirection.Input && tables.Count > 0 && tables[0].Columns.Contains(name) && tables[0].Rows.Count > 0)
        {
          p.Value = tables[0].Rows[0][name];
        }
      }
      return tables;
    }

    private static List<DataTable> Load(NpgsqlCommand command)
    {
      var tables = new List<DataTable>();
      using (var reader = command.ExecuteReader())
      {
        do
        {
          if (reader.FieldCount == 0)
          {
            continue;
          }
          var table = new DataTable();
          for (int i = 0; i < reader.FieldCount; i++)
          {
            var name = reader.GetName(i);
            // A DataTable needs unique column names, so a repeated name takes its position as a
            // suffix: two ID columns at 0 and 3 become ID and ID3.
            table.Columns.Add(table.Columns.Contains(name) ? name + i : name, reader.GetFieldType(i));
            if (reader.GetDataTypeName(i) == "refcursor")
            {
              table.ExtendedProperties["refcursor"] = true;
            }
          }
          var values = new object[reader.FieldCount];
          while (reader.Read())
          {
            reader.GetValues(values);
            table.Rows.Add(values);
          }
          tables.Add(table);
        } while (reader.NextResult());
      }
      return tables;
    }

    private static NpgsqlParameter ToNpgsql(SqlParameter p)
    {
      NpgsqlDbType type;
      switch (p.SqlDbType)
      {
        case SqlDbType.Int: case SqlDbType.SmallInt: case SqlDbType.TinyInt: case SqlDbType.Bit: type = NpgsqlDbType.Integer; break;
        case SqlDbType.BigInt: type = NpgsqlDbType.Bigint; break;
        case SqlDbType.Decimal: case SqlDbType.Money: case SqlDbType.SmallMoney: type = NpgsqlDbType.Numeric; break;
        case SqlDbType.Float: case SqlDbType.Real: type = NpgsqlDbType.Double; break;
        case SqlDbType.DateTime: case SqlDbType.SmallDateTime: case SqlDbType.Date: case SqlDbType.DateTime2: type = NpgsqlDbType.Timestamp; break;
        case SqlDbType.Binary: case SqlDbType.VarBinary: case SqlDbType.Image: type = NpgsqlDbType.Bytea; break;
        default: type = NpgsqlDbType.Text; break;
      }
      var value = p.Value;
      if (value == null || value is DBNull)
      {
        value = DBNull.Value;
      }
      else if (type == NpgsqlDbType.Integer)
      {
        value = value is bool b ? (b ? 1 : 0) : Convert.ToInt32(value);
      }
      else if (type == NpgsqlDbType.Timestamp)
      {
        value = DateTime.SpecifyKind(Convert.ToDateTime(value), DateTimeKind.Unspecified);
      }
      else if (type == NpgsqlDbType.Text)
      {
        value = Convert.ToString(value);
      }
      return new NpgsqlParameter(p.ParameterName.TrimStart('@'), type) { Value = value };
    }

    private static readonly Regex Exec = new Regex(@"^\s*EXEC(UTE)?\s+(?:dbo\.)?(\w+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

    /// <summary>Rewrites the T-SQL that the project sends into PostgreSQL.</summary>
    public static string Adapt(SqlCommand cmd)
    {
      if (cmd.CommandType == CommandType.StoredProcedure)
      {
        return "SELECT * FROM " + cmd.CommandText + "(" + string.Join(", ", cmd.Parameters.Cast<SqlParameter>()
          .Select(p => p.ParameterName.TrimStart('@') + " => @" + p.ParameterName.TrimStart('@'))) + ")";
      }
      var sql = cmd.CommandText;
      var exec = Exec.Match(sql);
      if (exec.Success)
      {
        var args = SplitTopLevel(exec.Groups[3].Value, ',').Where(a => a.Trim().Length > 0).Select(a =>
        {
          a = Regex.Replace(a.Trim(), @"\s+OUTPUT$", "", RegexOptions.IgnoreCase);
          var named = Regex.Match(a, @"^@(\w+)\s*=\s*(.+)$", RegexOptions.Singleline);
          return named.Success ? named.Groups[1].Value + " => " + named.Groups[2].Value : a;
        });
        sql = "SELECT * FROM " + exec.Groups[2].Value + "(" + string.Join(", ", args) + ")";
      }
      sql = Regex.Replace(sql, @"\b(\w+)\.dbo\.", "$1.", RegexOptions.IgnoreCase);
      sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
      sql = Regex.Replace(sql, @"\[(\w+)\]", "$1");
      sql = Regex.Replace(sql, @"\[([^\]]+)\]", "\"$1\"");
      // lastval() is the session's last sequence value, and each call opens its own connection, so
      // the new key comes back only in the same command as the INSERT.
      sql = Regex.Replace(sql, @"@@IDENTITY", "lastval()", RegexOptions.IgnoreCase);
      sql = Regex.Replace(sql, @"\bCROSS\s+APPLY\b", "CROSS JOIN LATERAL", RegexOptions.IgnoreCase);
      sql = Regex.Replace(sql, @"\bLIKE\b", "ILIKE", RegexOptions.IgnoreCase);
      var top = Regex.Match(sql, @"\bTOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
      if (top.Success)
      {
        // 'SELECT TOP 1 a FROM t ORDER BY a' becomes 'SELECT a FROM t ORDER BY a LIMIT 1'; the
        // LIMIT goes at the end of the whole text.
        sql = sql.Remove(top.Index, top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
      }
      return AliasAssignments(sql);
    }

    /// <summary>Turns the select-list form "alias = expression" into "expression AS alias".</summary>
    private static string AliasAssignments(string sql)
    {
      var result = new StringBuilder();
      int pos = 0;
      foreach (Match select in Regex.Matches(sql, @"\bSELECT\s+(DISTINCT\s+)?", RegexOptions.IgnoreCase))
      {
        if (select.Index < pos)
        {
          continue;
        }
        int start = select.Index + select.Length, end = ListEnd(sql, start);
        result.Append(sql, pos, start - pos);
        result.Append(string.Join(",", SplitTopLevel(sql.Substring(start, end - start), ',').Select(item =>
        {
          var m = Regex.Match(item, @"^(\s*)(\w+|""[^""]+"")\s*=(?![=>])\s*(.*?)(\s*)$", RegexOptions.Singleline);
          return m.Success ? m.Groups[1].Value + m.Groups[3].Value + " AS " + m.Groups[2].Value + m.Groups[4].Value : item;
        })));
        pos = end;
      }
      return result.Append(sql.Substring(pos)).ToString();
    }

    // The end of a select list: FROM, a closing bracket or the end of the statement at its own depth.
    private static int ListEnd(string sql, int start)
    {
      int depth = 0;
      bool quoted = false;
      for (int i = start; i < sql.Length; i++)
      {
        char c = sql[i];
        if (c == '\'') quoted = !quoted;
        if (quoted) continue;
        if (c == '(') depth++;
        else if (c == ')' && depth-- == 0) return i;
        else if (depth == 0 && (c == ';' || IsWord(sql, i, "FROM"))) return i;
      }
      return sql.Length;
    }

    private static bool IsWord(string sql, int i, string word) =>
      string.Compare(sql, i, word, 0, word.Length, true) == 0 && (i == 0 || !char.IsLetterOrDigit(sql[i - 1]))
      && (i + word.Length == sql.Length || !char.IsLetterOrDigit(sql[i + word.Length]));

    private static IEnumerable<string> SplitTopLevel(string text, char separator)
    {
      int depth = 0, start = 0;
      bool quoted = false;
      for (int i = 0; i < text.Length; i++)
      {
        char c = text[i];
        if (c == '\'') quoted = !quoted;
        if (quoted) continue;
        if (c == '(') depth++;
        else if (c == ')') depth--;
        else if (c == separator && depth == 0)
        {
          yield return text.Substring(start, i - start);
          start = i + 1;
        }
      }
      yield return text.Substring(start);
    }
  }
}
