// Stand-in for the DataViewer web API server (not part of this repository's product): a minimal PDF writer (A4 pages, text in the standard Helvetica fonts, lines).
using System.Globalization;
using System.Text;

namespace DataViewerApi;

/// <summary>
/// Writes a PDF 1.4 file by hand: pages of text (Helvetica and Helvetica-Bold, two of the standard
/// fonts every reader has, so nothing is embedded; WinAnsi encoding, other characters become '?')
/// and stroked lines. Coordinates are points from the top-left corner.
/// </summary>
public sealed class PdfWriter
{
    public const float Width = 595, Height = 842, Margin = 40;

    private readonly List<StringBuilder> _pages = new();
    private StringBuilder _page = null!;

    public PdfWriter() => NewPage();

    /// <summary>Distance of the next line from the top of the current page.</summary>
    public float Y { get; set; }

    public void NewPage()
    {
        _pages.Add(_page = new StringBuilder());
        Y = Margin;
    }

    /// <summary>Starts a new page unless <paramref name="height"/> more points fit on this one.</summary>
    public void Need(float height)
    {
        if (Y + height > Height - Margin)
            NewPage();
    }

    /// <summary>Average Helvetica advance (an estimate, for layout only).</summary>
    public static float TextWidth(string text, float size) => text.Length * size * 0.52f;

    public void Text(float x, float y, string text, float size = 10, bool bold = false, (float R, float G, float B) color = default)
    {
        _page.Append(Invariant($"BT {color.R} {color.G} {color.B} rg /{(bold ? "F2" : "F1")} {size} Tf {x} {Height - y} Td ("))
            .Append(Escape(text)).Append(") Tj ET\n");
    }

    /// <summary>Writes a line of text at the margin and moves down.</summary>
    public void Line(string text, float size = 10, bool bold = false, float indent = 0)
    {
        Need(size * 1.5f);
        Y += size * 1.2f;
        Text(Margin + indent, Y, text, size, bold);
        Y += size * 0.3f;
    }

    public void Stroke(IReadOnlyList<(float X, float Y)> points, (float R, float G, float B) color = default, float width = 0.5f)
    {
        if (points.Count < 2)
            return;
        _page.Append(Invariant($"{color.R} {color.G} {color.B} RG {width} w {points[0].X} {Height - points[0].Y} m"));
        foreach (var (x, y) in points.Skip(1))
            _page.Append(Invariant($" {x} {Height - y} l"));
        _page.Append(" S\n");
    }

    public void Rule(float x1, float y1, float x2, float y2, float width = 0.5f, (float R, float G, float B) color = default) =>
        Stroke([(x1, y1), (x2, y2)], color, width);

    public byte[] Save()
    {
        var body = new MemoryStream();
        var offsets = new List<long>();
        void Object(string content)
        {
            offsets.Add(body.Position);
            Write(body, $"{offsets.Count} 0 obj\n{content}\nendobj\n");
        }

        Write(body, "%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
        int firstPage = 5;
        var kids = string.Join(" ", _pages.Select((_, i) => $"{firstPage + 2 * i} 0 R"));
        Object("<< /Type /Catalog /Pages 2 0 R >>");
        Object($"<< /Type /Pages /Kids [{kids}] /Count {_pages.Count} >>");
        Object("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
        Object("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
        for (int i = 0; i < _pages.Count; i++)
        {
            var content = Encoding.Latin1.GetBytes(_pages[i].ToString());
            Object($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {Width} {Height}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {firstPage + 2 * i + 1} 0 R >>");
            offsets.Add(body.Position);
            Write(body, $"{offsets.Count} 0 obj\n<< /Length {content.Length} >>\nstream\n");
            body.Write(content);
            Write(body, "\nendstream\nendobj\n");
        }

        long xref = body.Position;
        var table = new StringBuilder($"xref\n0 {offsets.Count + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets)
            table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
        table.Append($"trailer\n<< /Size {offsets.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        Write(body, table.ToString());
        return body.ToArray();
    }

    private static void Write(Stream stream, string text) => stream.Write(Encoding.Latin1.GetBytes(text));

    private static string Invariant(FormattableString text) => text.ToString(CultureInfo.InvariantCulture);

    /// <summary>A PDF string body: WinAnsi bytes (as Latin-1 text), with \ ( ) escaped and controls dropped.</summary>
    private static string Escape(string text)
    {
        var result = new StringBuilder(text.Length);
        foreach (var ch in text)
        {
            if (ch is '\\' or '(' or ')')
                result.Append('\\').Append(ch);
            else if (ch >= ' ' && ch <= '\u00ff' && ch is not ('\u007f' or (>= '\u0080' and < '\u00a0')))
                result.Append(ch);
            else if (ch == '\u2013' || ch == '\u2014')
                result.Append('-');
            else if (ch >= ' ')
                result.Append('?');
        }
        return result.ToString();
    }
}
