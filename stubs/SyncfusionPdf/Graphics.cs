// Stand-in for Syncfusion.Pdf.Graphics: page graphics (DrawImage), images (PdfImage.FromStream,
// PdfBitmap), the standard fonts, solid brushes and colours, string formats, layout formats and
// results, and PdfTextElement (text laid out from a point, wrapped at the page edge and carried on to
// the next page when it does not fit, as Syncfusion's paginated layout does). Drawn with PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public sealed class PdfGraphics
    {
        private readonly PdfPage page;

        internal PdfGraphics(PdfPage page)
        {
            this.page = page;
        }

        /// <summary>Draws the image scaled into the rectangle (client coordinates, points).</summary>
        public void DrawImage(PdfImage image, float x, float y, float width, float height)
            => page.Add(g =>
            {
                using (XImage x1 = image.ToXImage())
                    g.DrawImage(x1, x, y, width, height);
            });

        internal void DrawRectangle(PdfBrush brush, RectangleF r)
            => page.Add(g => g.DrawRectangle(brush.ToXBrush(), r.X, r.Y, r.Width, r.Height));

        internal void DrawBorder(RectangleF r)
            => page.Add(g => g.DrawRectangle(new XPen(XColors.Black, 0.5), r.X, r.Y, r.Width, r.Height));

        /// <summary>One line of text with its top at y (an empty line draws nothing).</summary>
        internal void DrawString(string line, PdfFont font, float x, float y)
        {
            if (!string.IsNullOrEmpty(line))
                page.Add(g => g.DrawString(line, font.XFont, XBrushes.Black, new XPoint(x, y), XStringFormats.TopLeft), line);
        }
    }

    public abstract class PdfImage
    {
        private readonly byte[] data;

        internal PdfImage(Stream stream)
        {
            data = PdfDocumentBase.ReadAll(stream).ToArray();
        }

        /// <summary>An image from a PNG, JPEG or BMP file in the stream (read from its start).</summary>
        public static PdfImage FromStream(Stream stream) => new PdfBitmap(stream);

        internal XImage ToXImage() => XImage.FromStream(new MemoryStream(data, false));
    }

    public class PdfBitmap : PdfImage
    {
        public PdfBitmap(Stream stream) : base(stream) { }
    }

    public enum PdfFontFamily
    {
        Helvetica = 0,
    }

    [Flags]
    public enum PdfFontStyle
    {
        Regular = 0,
        Bold = 1,
    }

    public abstract class PdfFont
    {
        private static readonly object measureGate = new object();
        private static XGraphics measure;
        private XFont font;

        internal PdfFont(float size, PdfFontStyle style)
        {
            Size = size;
            Style = style;
        }

        /// <summary>Syncfusion's default font: Helvetica 8.</summary>
        internal static readonly PdfFont Default = new PdfStandardFont(PdfFontFamily.Helvetica, 8);

        internal float Size { get; }

        internal PdfFontStyle Style { get; }

        internal abstract string FamilyName { get; }

        internal XFont XFont
        {
            get
            {
                if (font == null)
                {
                    FontResolver.Install();
                    font = new XFont(FamilyName, Size, (Style & PdfFontStyle.Bold) != 0 ? XFontStyleEx.Bold : XFontStyleEx.Regular);
                }
                return font;
            }
        }

        /// <summary>The distance from one line to the next.</summary>
        internal float Height => (float)XFont.GetHeight();

        internal float Width(string text)
        {
            lock (measureGate)
            {
                if (measure == null)
                    measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
                return (float)measure.MeasureString(text, XFont).Width;
            }
        }

        /// <summary>The text's lines: split at new lines, then wrapped at spaces to the width (none if width &lt;= 0).</summary>
        internal List<string> Wrap(string text, float width)
        {
            var lines = new List<string>();
            foreach (string paragraph in (text ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                string line = null;
                foreach (string word in paragraph.Split(' '))
                {
                    string longer = line == null ? word : line + " " + word;
                    if (line != null && width > 0 && Width(longer) > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                        line = longer;
                }
                lines.Add(line);
            }
            return lines;
        }
    }

    public class PdfStandardFont : PdfFont
    {
        private readonly PdfFontFamily family;

        public PdfStandardFont(PdfFontFamily fontFamily, float size) : this(fontFamily, size, PdfFontStyle.Regular) { }

        public PdfStandardFont(PdfFontFamily fontFamily, float size, PdfFontStyle style) : base(size, style)
        {
            family = fontFamily;
        }

        internal override string FamilyName => family.ToString();
    }

    public struct PdfColor
    {
        public PdfColor(Color color)
        {
            XColor = XColor.FromArgb(color.A, color.R, color.G, color.B);
        }

        internal XColor XColor { get; }

        public static implicit operator PdfColor(Color color) => new PdfColor(color);
    }

    public abstract class PdfBrush
    {
        internal abstract XBrush ToXBrush();
    }

    public class PdfSolidBrush : PdfBrush
    {
        private readonly PdfColor color;

        public PdfSolidBrush(PdfColor color)
        {
            this.color = color;
        }

        internal override XBrush ToXBrush() => new XSolidBrush(color.XColor);
    }

    public enum PdfTextAlignment
    {
        Left = 0,
        Center = 1,
    }

    public enum PdfVerticalAlignment
    {
        Top = 0,
        Middle = 1,
    }

    public class PdfStringFormat
    {
        public PdfTextAlignment Alignment { get; set; }

        public PdfVerticalAlignment LineAlignment { get; set; }
    }

    public enum PdfLayoutType
    {
        /// <summary>What does not fit on the page goes on to the next (Syncfusion's default).</summary>
        Paginate = 0,
    }

    public class PdfLayoutFormat
    {
        public PdfLayoutType Layout { get; set; }
    }

    public class PdfLayoutResult
    {
        internal PdfLayoutResult(PdfPage page, RectangleF bounds)
        {
            Page = page;
            Bounds = bounds;
        }

        /// <summary>The page the element ended on.</summary>
        public PdfPage Page { get; }

        /// <summary>The part of the element on that page (client coordinates).</summary>
        public RectangleF Bounds { get; }
    }

    public class PdfTextElement
    {
        public string Text { get; set; }

        public PdfFont Font { get; set; }

        public PdfLayoutResult Draw(PdfPage page, PointF location) => Draw(page, location, null);

        /// <summary>Lays the text out from the point, wrapped at the right edge of the page; lines below
        /// the bottom go on to the next page (Paginate, the only layout the callers ask for).</summary>
        public PdfLayoutResult Draw(PdfPage page, PointF location, PdfLayoutFormat format)
        {
            PdfFont font = Font ?? PdfFont.Default;
            float lineHeight = font.Height;
            float x = location.X, y = location.Y, top = y, width = 0;
            foreach (string line in font.Wrap(Text, page.GetClientSize().Width - x))
            {
                if (y > 0 && y + lineHeight > page.GetClientSize().Height)
                {
                    page = page.Document.NextPage(page);
                    y = top = 0;
                    width = 0;
                }
                page.Graphics.DrawString(line, font, x, y);
                width = Math.Max(width, font.Width(line));
                y += lineHeight;
            }
            return new PdfLayoutResult(page, new RectangleF(x, top, width, y - top));
        }
    }
}
