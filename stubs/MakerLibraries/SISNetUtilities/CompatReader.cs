// Part of the CDatabase stand-in: the reader over the result sets that PostgreSQL gave, whose typed getters convert
// as SQL Server's types read (a tinyint or bit column is a smallint here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace SISNetUtilities
{
  internal class CompatReader : DbDataReader
  {
    private readonly DataTableReader inner;

    public CompatReader(List<DataTable> tables)
    {
      inner = new DataTableReader(tables.Count == 0 ? new[] { new DataTable() } : tables.ToArray());
    }

    /// <summary>
    /// SqlDataReader's typed getters throw on a column of another type, but this one converts, so
    /// GetInt32 reads a smallint or numeric column; a null value still throws.
    /// </summary>
    private T Get<T>(int i) => (T)Convert.ChangeType(inner.GetValue(i), typeof(T));

    public override bool GetBoolean(int i) => Get<bool>(i);
    public override byte GetByte(int i) => Get<byte>(i);
    public override short GetInt16(int i) => Get<short>(i);
    public override int GetInt32(int i) => Get<int>(i);
    public override long GetInt64(int i) => Get<long>(i);
    public override decimal GetDecimal(int i) => Get<decimal>(i);
    public override double GetDouble(int i) => Get<double>(i);
    public override float GetFloat(int i) => Get<float>(i);
    public override DateTime GetDateTime(int i) => Get<DateTime>(i);
    public override string GetString(int i) => (string)inner.GetValue(i);
    public override char GetChar(int i) => Get<char>(i);
    public override Guid GetGuid(int i) => inner.GetGuid(i);
    public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(i, offset, buffer, bufferOffset, length);
    public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) => inner.GetChars(i, offset, buffer, bufferOffset, length);
    public override object GetValue(int i) => inner.GetValue(i);
    public override int GetValues(object[] values) => inner.GetValues(values);
    public override bool IsDBNull(int i) => inner.IsDBNull(i);
    public override string GetName(int i) => inner.GetName(i);
    public override int GetOrdinal(string name) => inner.GetOrdinal(name);
    public override string GetDataTypeName(int i) => inner.GetDataTypeName(i);
    public override Type GetFieldType(int i) => inner.GetFieldType(i);
    public override object this[int i] => inner[i];
    public override object this[string name] => inner[name];
    public override int FieldCount => inner.FieldCount;
    public override bool HasRows => inner.HasRows;
    public override bool IsClosed => inner.IsClosed;
    public override int RecordsAffected => inner.RecordsAffected;
    public override int Depth => inner.Depth;
    public override bool Read() => inner.Read();
    public override bool NextResult() => inner.NextResult();
    public override IEnumerator GetEnumerator() => inner.GetEnumerator();
    public override DataTable GetSchemaTable() => inner.GetSchemaTable();
    public override void Close() => inner.Close();
  }
}
