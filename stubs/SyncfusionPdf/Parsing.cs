// Stand-in for Syncfusion.Pdf.Parsing: PdfLoadedDocument, a PDF file read from a stream whose pages can
// be removed and whose text can be extracted, saved again with PDFsharp. Text is read back from the
// pages' content streams, decoded through the fonts' ToUnicode maps (as PDFsharp and most writers add).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;

namespace Syncfusion.Pdf.Parsing
{
    public class PdfLoadedDocument
    {
        private readonly Stream source;
        private readonly PdfSharp.Pdf.PdfDocument document;

        /// <summary>Reads the whole PDF file in the stream (from its start).</summary>
        public PdfLoadedDocument(Stream file)
        {
            source = file;
            document = PdfReader.Open(PdfDocumentBase.ReadAll(file), PdfDocumentOpenMode.Modify);
            Pages = new PdfLoadedPageCollection(document);
        }

        public PdfLoadedPageCollection Pages { get; }

        public int PageCount => document.PageCount;

        /// <summary>Writes the document; saved into the stream it was read from, the stream then holds the
        /// changed document (as after Syncfusion's incremental update), else it is written from the
        /// stream's current position.</summary>
        public void Save(Stream stream)
        {
            if (stream == source)
            {
                stream.SetLength(0);
                stream.Position = 0;
            }
            if (document.PageCount == 0)
                PdfRenderer.WriteEmpty(stream);
            else
                document.Save(stream, false);
        }
    }

    public class PdfLoadedPageCollection
    {
        private readonly PdfSharp.Pdf.PdfDocument document;

        internal PdfLoadedPageCollection(PdfSharp.Pdf.PdfDocument document)
        {
            this.document = document;
        }

        public PdfPageBase this[int index] => new PdfLoadedPage(document.Pages[index]);

        public void RemoveAt(int index) => document.Pages.RemoveAt(index);
    }

    public class PdfLoadedPage : PdfPageBase
    {
        private readonly PdfSharp.Pdf.PdfPage page;

        internal PdfLoadedPage(PdfSharp.Pdf.PdfPage page)
        {
            this.page = page;
        }

        public override string ExtractText()
        {
            string text = TextExtractor.Extract(page);
            return text.Length == 0 ? null : text;
        }
    }
}

namespace Syncfusion.Pdf
{
    /// <summary>The text a page's content stream shows (Tj, TJ, ', "), a new line at each text
    /// positioning; codes are decoded through the font's ToUnicode map, else read as Latin-1.</summary>
    internal static class TextExtractor
    {
        internal static string Extract(PdfSharp.Pdf.PdfPage page)
        {
            var text = new StringBuilder();
            PdfDictionary fonts = page.Resources?.Elements.GetDictionary("/Font");
            var maps = new Dictionary<string, Codes>();
            Codes map = null;
            foreach (CObject o in ContentReader.ReadContent(page))
            {
                if (!(o is COperator op))
                    continue;
                switch (op.OpCode.Name)
                {
                    case "Tf":
                        string name = (op.Operands[0] as CName)?.Name;
                        if (name != null && !maps.TryGetValue(name, out map))
                            maps[name] = map = ToUnicodeOf(fonts?.Elements.GetDictionary(name));
                        break;
                    case "Tj":
                    case "'":
                    case "\"":
                        if (op.OpCode.Name != "Tj")
                            NewLine(text);
                        if (op.Operands.Count > 0 && op.Operands[op.Operands.Count - 1] is CString s)
                            text.Append(Decode(s.Value, map));
                        break;
                    case "TJ":
                        if (op.Operands.Count > 0 && op.Operands[0] is CArray parts)
                            foreach (CObject part in parts)
                                if (part is CString ps)
                                    text.Append(Decode(ps.Value, map));
                        break;
                    case "Td":
                    case "TD":
                    case "T*":
                    case "Tm":
                    case "ET":
                        NewLine(text);
                        break;
                }
            }
            return text.ToString().Trim('\n');
        }

        private static void NewLine(StringBuilder text)
        {
            if (text.Length > 0 && text[text.Length - 1] != '\n')
                text.Append('\n');
        }

        /// <summary>A font's code → text map and its code length (2 bytes for a Type0 font, else 1).</summary>
        private sealed class Codes
        {
            public readonly Dictionary<int, string> Map = new Dictionary<int, string>();
            public int Bytes;
        }

        private static string Decode(string codes, Codes map)
        {
            if (map == null)
                return codes;
            var s = new StringBuilder();
            for (int i = 0; i + map.Bytes <= codes.Length; i += map.Bytes)
            {
                int code = map.Bytes == 2 ? (codes[i] << 8) | codes[i + 1] : codes[i];
                s.Append(map.Map.TryGetValue(code, out string u) ? u : "");
            }
            return s.ToString();
        }

        /// <summary>The code → text map of the font's ToUnicode CMap (bfchar, bfrange); null if it has none.</summary>
        private static Codes ToUnicodeOf(PdfDictionary font)
        {
            PdfDictionary cmap = font?.Elements.GetDictionary("/ToUnicode");
            if (cmap?.Stream == null)
                return null;
            var codes = new Codes { Bytes = font.Elements.GetName("/Subtype") == "/Type0" ? 2 : 1 };
            Dictionary<int, string> map = codes.Map;
            string body = Encoding.ASCII.GetString(cmap.Stream.UnfilteredValue);
            foreach (Match block in Regex.Matches(body, @"beginbfchar(.*?)endbfchar", RegexOptions.Singleline))
                foreach (Match m in Regex.Matches(block.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>"))
                    map[Hex(m.Groups[1].Value)] = Utf16(m.Groups[2].Value);
            foreach (Match block in Regex.Matches(body, @"beginbfrange(.*?)endbfrange", RegexOptions.Singleline))
                foreach (Match m in Regex.Matches(block.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>\s*(<[0-9A-Fa-f]+>|\[[^\]]*\])"))
                {
                    int lo = Hex(m.Groups[1].Value), hi = Hex(m.Groups[2].Value);
                    string dst = m.Groups[3].Value;
                    if (dst.StartsWith("["))
                    {
                        string[] each = Regex.Matches(dst, "<([0-9A-Fa-f]+)>").Cast<Match>().Select(d => Utf16(d.Groups[1].Value)).ToArray();
                        for (int c = lo; c <= hi && c - lo < each.Length; c++)
                            map[c] = each[c - lo];
                    }
                    else
                    {
                        int first = Hex(dst.Trim('<', '>'));
                        for (int c = lo; c <= hi; c++)
                            map[c] = char.ConvertFromUtf32(first + c - lo);
                    }
                }
            return codes;
        }

        private static int Hex(string hex) => int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);

        private static string Utf16(string hex)
        {
            var s = new StringBuilder();
            for (int i = 0; i + 4 <= hex.Length; i += 4)
                s.Append((char)Hex(hex.Substring(i, 4)));
            return s.ToString();
        }
    }
}
