// Stand-in for the maker's form renderer, which fills a form (a certificate ...) with its fields and prints it as a
// PDF: here a plain one-page PDF, written by hand, that lists the form's name and its fields, one a line.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PhxCompS
{
  public class CFormRenderer
  {
    /// <summary>The form as a PDF; a signature, when given, is noted as on file.</summary>
    public byte[] RenderPDF(string formName, IDictionary<string, string> fields, byte[] signature)
    {
      var text = new StringBuilder("BT /F1 16 Tf 50 750 Td (" + Escape(formName) + ") Tj /F1 10 Tf 0 -10 Td\n");
      foreach (var field in fields)
      {
        text.Append("0 -14 Td (" + Escape(field.Key + ": " + field.Value) + ") Tj\n");
      }
      if (signature != null)
      {
        text.Append("0 -28 Td (Authorized representative: signature on file) Tj\n");
      }
      text.Append("ET");
      var objects = new[]
      {
        "<< /Type /Catalog /Pages 2 0 R >>",
        "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
        "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
        "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
        "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream"
      };
      var latin1 = Encoding.GetEncoding(28591);
      var pdf = new MemoryStream();
      var offsets = new List<long>();
      void Write(string s) { var bytes = latin1.GetBytes(s); pdf.Write(bytes, 0, bytes.Length); }
      Write("%PDF-1.4\n");
      for (int i = 0; i < objects.Length; i++)
      {
        offsets.Add(pdf.Position);
        Write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
      }
      long xref = pdf.Position;
      Write("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
      foreach (var offset in offsets)
      {
        Write(offset.ToString("D10") + " 00000 n \n");
      }
      Write("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
      return pdf.ToArray();
    }

    // A PDF string's text: Latin-1, with its brackets and backslashes escaped.
    private static string Escape(string s)
    {
      var latin1 = new StringBuilder();
      foreach (char c in s ?? "")
      {
        latin1.Append(c > 255 ? '?' : c);
      }
      return latin1.ToString().Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
    }
  }
}
