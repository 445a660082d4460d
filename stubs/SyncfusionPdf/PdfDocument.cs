// Stand-in for Syncfusion.Pdf's document model: PdfDocument (Pages, PageSettings, Save, Merge through
// PdfDocumentBase), PdfPage (Graphics, GetClientSize, ExtractText) and their collections. A page keeps
// what is drawn on it, in client coordinates inside Syncfusion's default 40 pt margins; Save renders all
// pages anew into a PDFsharp document, so a document can be saved, added to and saved again as with
// Syncfusion (a PDFsharp document can be saved only once). Merged pages are imported PDFsharp pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public abstract class PdfDocumentBase
    {
        /// <summary>Appends every page of the PDF files in the streams to dest, in order.</summary>
        public static void Merge(PdfDocumentBase dest, params Stream[] sourceDocuments)
        {
            foreach (Stream s in sourceDocuments)
            {
                PdfSharp.Pdf.PdfDocument source = PdfReader.Open(ReadAll(s), PdfDocumentOpenMode.Import);
                foreach (PdfSharp.Pdf.PdfPage page in source.Pages)
                    dest.Import(page);
            }
        }

        internal abstract void Import(PdfSharp.Pdf.PdfPage page);

        /// <summary>A copy of the whole stream (from its start, wherever it stands now).</summary>
        internal static MemoryStream ReadAll(Stream s)
        {
            var copy = new MemoryStream();
            if (s.CanSeek)
                s.Position = 0;
            s.CopyTo(copy);
            copy.Position = 0;
            return copy;
        }
    }

    public class PdfDocument : PdfDocumentBase
    {
        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageCollection Pages { get; }

        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();

        /// <summary>Writes the document as PDF to the stream, from its current position.</summary>
        public void Save(Stream stream) => PdfRenderer.Write(Pages.ToArray(), stream);

        internal override void Import(PdfSharp.Pdf.PdfPage page) => Pages.Add(new PdfPage(this, page));

        /// <summary>The page after this one, added if it is the last (where paginated content goes on).</summary>
        internal PdfPage NextPage(PdfPage page)
        {
            int index = Pages.IndexOf(page);
            return index >= 0 && index + 1 < Pages.Count ? Pages[index + 1] : Pages.Add();
        }
    }

    public class PdfPageSettings
    {
        /// <summary>The size of pages added from now on (points).</summary>
        public SizeF Size { get; set; } = PdfPageSize.A4;
    }

    public static class PdfPageSize
    {
        public static readonly SizeF A4 = new SizeF(595, 842);
    }

    public class PdfPageCollection
    {
        private readonly PdfDocument document;
        private readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        public int Count
        {
            get { lock (pages) return pages.Count; }
        }

        public PdfPage this[int index]
        {
            get { lock (pages) return pages[index]; }
        }

        /// <summary>A new blank page at the end, of the document's current page size.</summary>
        public PdfPage Add() => Add(new PdfPage(document, document.PageSettings.Size));

        internal PdfPage Add(PdfPage page)
        {
            lock (pages)
                pages.Add(page);
            return page;
        }

        internal int IndexOf(PdfPage page)
        {
            lock (pages)
                return pages.IndexOf(page);
        }

        internal PdfPage[] ToArray()
        {
            lock (pages)
                return pages.ToArray();
        }
    }

    public abstract class PdfPageBase
    {
        /// <summary>The text on the page, lines separated by new lines; null when the page holds no text.</summary>
        public abstract string ExtractText();
    }

    public class PdfPage : PdfPageBase
    {
        /// <summary>Syncfusion's default page margins (points, each side).</summary>
        internal const float Margin = 40;

        private readonly List<Action<XGraphics>> operations = new List<Action<XGraphics>>();
        private readonly List<string> texts = new List<string>();

        internal PdfPage(PdfDocument document, SizeF size)
        {
            Document = document;
            Size = size;
            Graphics = new PdfGraphics(this);
        }

        /// <summary>A page of another PDF file, merged in.</summary>
        internal PdfPage(PdfDocument document, PdfSharp.Pdf.PdfPage imported)
            : this(document, new SizeF((float)imported.Width.Point, (float)imported.Height.Point))
        {
            Imported = imported;
        }

        internal PdfDocument Document { get; }

        internal SizeF Size { get; }

        internal PdfSharp.Pdf.PdfPage Imported { get; }

        public PdfGraphics Graphics { get; }

        /// <summary>The page less its margins: the area drawing coordinates refer to.</summary>
        public SizeF GetClientSize() => new SizeF(Size.Width - 2 * Margin, Size.Height - 2 * Margin);

        public override string ExtractText()
        {
            var text = new StringBuilder();
            if (Imported != null)
                text.Append(TextExtractor.Extract(Imported));
            lock (operations)
                foreach (string t in texts)
                    text.Append(text.Length > 0 ? "\n" : "").Append(t);
            return text.Length == 0 ? null : text.ToString();
        }

        /// <summary>Records a drawing; text is what it writes on the page (or null).</summary>
        internal void Add(Action<XGraphics> draw, string text = null)
        {
            lock (operations)
            {
                operations.Add(draw);
                if (!string.IsNullOrEmpty(text))
                    texts.Add(text);
            }
        }

        internal void Render(XGraphics g)
        {
            Action<XGraphics>[] ops;
            lock (operations)
                ops = operations.ToArray();
            g.TranslateTransform(Margin, Margin);
            foreach (Action<XGraphics> op in ops)
                op(g);
        }

        internal bool HasDrawing
        {
            get { lock (operations) return operations.Count > 0; }
        }
    }

    /// <summary>Turns the recorded pages into a PDF file with PDFsharp.</summary>
    internal static class PdfRenderer
    {
        internal static void Write(IList<PdfPage> pages, Stream stream)
        {
            if (pages.Count == 0)
            {
                WriteEmpty(stream);
                return;
            }
            FontResolver.Install();
            var output = new PdfSharp.Pdf.PdfDocument();
            foreach (PdfPage page in pages)
            {
                PdfSharp.Pdf.PdfPage p;
                if (page.Imported != null)
                    p = output.AddPage(page.Imported);
                else
                {
                    p = output.AddPage();
                    p.Width = XUnit.FromPoint(page.Size.Width);
                    p.Height = XUnit.FromPoint(page.Size.Height);
                }
                if (page.HasDrawing)
                    using (XGraphics g = XGraphics.FromPdfPage(p, XGraphicsPdfPageOptions.Append))
                        page.Render(g);
            }
            output.Save(stream, false);
        }

        /// <summary>A PDF file without pages (PDFsharp writes none, Syncfusion does).</summary>
        internal static void WriteEmpty(Stream stream)
        {
            var pdf = new StringBuilder("%PDF-1.4\n");
            int catalog = pdf.Length;
            pdf.Append("1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
            int tree = pdf.Length;
            pdf.Append("2 0 obj\n<< /Type /Pages /Kids [] /Count 0 >>\nendobj\n");
            int xref = pdf.Length;
            pdf.Append("xref\n0 3\n0000000000 65535 f \n")
               .Append(catalog.ToString("D10")).Append(" 00000 n \n")
               .Append(tree.ToString("D10")).Append(" 00000 n \n")
               .Append("trailer\n<< /Size 3 /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            byte[] bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
