/*
 * Adds extension methods on IDataRecord that check IsDBNull before calling the typed getter, so
 * reading a NULL column doesn't throw.
 */
using System;
using System.Data;

namespace PxeServices
{
  /// <summary>
  /// Reads columns that may be NULL: the Defaultable getters give the type's default (an empty string for text),
  /// the Nullable getters give null
  /// </summary>
  public static class DataReaderExtender
  {
    public static string GetDefaultableString(this IDataRecord reader, int i, string defaultValue = "")
    {
      // The typed getter runs only when the column is not NULL; it still throws if the column's
      // type doesn't match, for example GetString on an int column.
      return reader.IsDBNull(i) ? defaultValue : reader.GetString(i);
    }

    public static int GetDefaultableInt32(this IDataRecord reader, int i, int defaultValue = 0)
    {
      return reader.IsDBNull(i) ? defaultValue : reader.GetInt32(i);
    }

    public static DateTime GetDefaultableDateTime(this IDataRecord reader, int i)
    {
      // NULL gives default(DateTime), which is DateTime.MinValue.
      return reader.IsDBNull(i) ? default(DateTime) : reader.GetDateTime(i);
    }

    public static bool GetDefaultableBoolean(this IDataRecord reader, int i)
    {
      // Short-circuit evaluation means NULL returns false and GetBoolean is never called.
      return !reader.IsDBNull(i) && reader.GetBoolean(i);
    }

    public static decimal GetDefaultableDecimal(this IDataRecord reader, int i)
    {
      return reader.IsDBNull(i) ? 0m : reader.GetDecimal(i);
    }

    public static int? GetNullableInt32(this IDataRecord reader, int i)
    {
      // The (int?) cast gives both branches of the conditional one type; null and int alone have
      // no common type.
      return reader.IsDBNull(i) ? (int?)null : reader.GetInt32(i);
    }

    public static short? GetNullableInt16(this IDataRecord reader, int i)
    {
      return reader.IsDBNull(i) ? (short?)null : reader.GetInt16(i);
    }

    public static byte? GetNullableByte(this IDataRecord reader, int i)
    {
      return reader.IsDBNull(i) ? (byte?)null : reader.GetByte(i);
    }

    public static decimal? GetNullableDecimal(this IDataRecord reader, int i)
    {
      return reader.IsDBNull(i) ? (decimal?)null : reader.GetDecimal(i);
    }

    public static DateTime? GetNullableDateTime(this IDataRecord reader, int i)
    {
      return reader.IsDBNull(i) ? (DateTime?)null : reader.GetDateTime(i);
    }
  }
}
