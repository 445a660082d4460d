// Stand-in for Syncfusion.Pdf.Grid: a table of columns (width, string format), header rows and rows of
// cells (value, background brush or stretched background image), drawn from a point with borders, row
// by row, going on to the next page when a row does not fit (Syncfusion's paginated layout).
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGrid
    {
        /// <summary>Space between a cell's border and its text (points).</summary>
        private const float Padding = 2;

        public PdfGrid()
        {
            Columns = new PdfGridColumnCollection();
            Rows = new PdfGridRowCollection(this);
            Headers = new PdfGridHeaderCollection(this);
        }

        public PdfGridStyle Style { get; } = new PdfGridStyle();

        public PdfGridColumnCollection Columns { get; }

        public PdfGridRowCollection Rows { get; }

        public PdfGridHeaderCollection Headers { get; }

        public PdfGridLayoutResult Draw(PdfPage page, PointF location) => Draw(page, location, null);

        /// <summary>Draws the header rows, then the rows, from the point; a row that does not fit below goes
        /// on to the next page (Paginate, the only layout the callers ask for).</summary>
        public PdfGridLayoutResult Draw(PdfPage page, PointF location, PdfGridLayoutFormat format)
        {
            // The format argument is never read, so a row that does not fit always goes on to the
            // next page, as Syncfusion's default Paginate layout does. Syncfusion would instead
            // keep to one page if the format asked for OnePage.
            float[] widths = ColumnWidths(page.GetClientSize().Width - location.X);
            float x = location.X, y = location.Y, top = y;
            foreach (PdfGridRow row in Headers.List.Concat(Rows.List))
            {
                float height = row.Height > 0 ? row.Height : ContentHeight(row, widths);
                if (y > 0 && y + height > page.GetClientSize().Height)
                {
                    page = page.Document.NextPage(page);
                    y = top = 0;
                }
                DrawRow(page.Graphics, row, widths, x, y, height);
                y += height;
            }
            return new PdfGridLayoutResult(page, new RectangleF(x, top, widths.Sum(), y - top));
        }

        /// <summary>Columns keep the width they were given; the others share the rest of the width.</summary>
        private float[] ColumnWidths(float available)
        {
            float given = Columns.List.Where(c => c.Width > 0).Sum(c => c.Width);
            int open = Columns.List.Count(c => c.Width <= 0);
            float rest = available - given;
            float share = open == 0 ? 0 : (rest > 0 ? rest : available) / open;
            return Columns.List.Select(c => c.Width > 0 ? c.Width : share).ToArray();
        }

        private PdfFont FontOf(PdfGridRow row) => row.Style.Font ?? Style.Font ?? PdfFont.Default;

        private float ContentHeight(PdfGridRow row, float[] widths)
        {
            PdfFont font = FontOf(row);
            int lines = 1;
            for (int i = 0; i < widths.Length; i++)
                lines = Math.Max(lines, font.Wrap(row.Cells.TextAt(i), widths[i] - 2 * Padding).Count);
            return lines * font.Height + 2 * Padding;
        }

        private void DrawRow(PdfGraphics g, PdfGridRow row, float[] widths, float x, float y, float height)
        {
            PdfFont font = FontOf(row);
            for (int i = 0; i < widths.Length; x += widths[i], i++)
            {
                var box = new RectangleF(x, y, widths[i], height);
                PdfGridCell cell = row.Cells.At(i);
                PdfBrush brush = cell?.Style.BackgroundBrush ?? row.Style.BackgroundBrush;
                if (brush != null)
                    g.DrawRectangle(brush, box);
                if (cell?.Style.BackgroundImage != null)
                    g.DrawImage(cell.Style.BackgroundImage, box.X, box.Y, box.Width, box.Height);
                g.DrawBorder(box);
                List<string> lines = font.Wrap(row.Cells.TextAt(i), widths[i] - 2 * Padding);
                if (lines.All(string.IsNullOrEmpty))
                    continue;
                PdfStringFormat format = Columns.List[i].Format;
                float textHeight = lines.Count * font.Height;
                float ty = format?.LineAlignment == PdfVerticalAlignment.Middle ? y + (height - textHeight) / 2 : y + Padding;
                foreach (string line in lines)
                {
                    float tx = format?.Alignment == PdfTextAlignment.Center ? x + (widths[i] - font.Width(line)) / 2 : x + Padding;
                    g.DrawString(line, font, tx, ty);
                    ty += font.Height;
                }
            }
        }
    }

    public class PdfGridStyle
    {
        public PdfFont Font { get; set; }
    }

    public class PdfGridColumnCollection
    {
        internal readonly List<PdfGridColumn> List = new List<PdfGridColumn>();

        public PdfGridColumn this[int index] => List[index];

        /// <summary>Adds that many columns.</summary>
        public void Add(int count)
        {
            for (int i = 0; i < count; i++)
                List.Add(new PdfGridColumn());
        }
    }

    public class PdfGridColumn
    {
        /// <summary>Width in points; 0 shares the width left over.</summary>
        public float Width { get; set; }

        public PdfStringFormat Format { get; set; }
    }

    public class PdfGridRowCollection
    {
        private readonly PdfGrid grid;
        internal readonly List<PdfGridRow> List = new List<PdfGridRow>();

        internal PdfGridRowCollection(PdfGrid grid)
        {
            this.grid = grid;
        }

        public PdfGridRow this[int index] => List[index];

        public PdfGridRow Add()
        {
            var row = new PdfGridRow(grid);
            List.Add(row);
            return row;
        }
    }

    public class PdfGridHeaderCollection
    {
        private readonly PdfGrid grid;
        internal readonly List<PdfGridRow> List = new List<PdfGridRow>();

        internal PdfGridHeaderCollection(PdfGrid grid)
        {
            this.grid = grid;
        }

        public PdfGridRow this[int index] => List[index];

        /// <summary>Adds that many header rows (drawn above the rows).</summary>
        public void Add(int count)
        {
            for (int i = 0; i < count; i++)
                List.Add(new PdfGridRow(grid));
        }
    }

    public class PdfGridRow
    {
        internal PdfGridRow(PdfGrid grid)
        {
            Cells = new PdfGridCellCollection(grid);
        }

        public PdfGridCellCollection Cells { get; }

        /// <summary>Height in points; 0 fits the row to its text.</summary>
        public float Height { get; set; }

        public PdfGridRowStyle Style { get; } = new PdfGridRowStyle();
    }

    public class PdfGridRowStyle
    {
        public PdfFont Font { get; set; }

        public PdfBrush BackgroundBrush { get; set; }
    }

    /// <summary>One cell per column of the grid (made when first asked for).</summary>
    public class PdfGridCellCollection
    {
        private readonly PdfGrid grid;
        private readonly List<PdfGridCell> cells = new List<PdfGridCell>();

        internal PdfGridCellCollection(PdfGrid grid)
        {
            this.grid = grid;
        }

        public PdfGridCell this[int index]
        {
            get
            {
                if (index < 0 || index >= grid.Columns.List.Count)
                    throw new ArgumentOutOfRangeException(nameof(index), "The grid has " + grid.Columns.List.Count + " columns");
                while (cells.Count <= index)
                    cells.Add(new PdfGridCell());
                return cells[index];
            }
        }

        internal PdfGridCell At(int index) => index < cells.Count ? cells[index] : null;

        internal string TextAt(int index) => At(index)?.Value?.ToString() ?? "";
    }

    public class PdfGridCell
    {
        public object Value { get; set; }

        public PdfGridCellStyle Style { get; } = new PdfGridCellStyle();

        /// <summary>
        /// DrawRow never reads ImagePosition and always stretches the background image over the
        /// whole cell. In Syncfusion this value chooses how the image is placed, and the enum has
        /// more members than Stretch.
        /// </summary>
        public PdfGridImagePosition ImagePosition { get; set; } = PdfGridImagePosition.Stretch;
    }

    public class PdfGridCellStyle
    {
        public PdfBrush BackgroundBrush { get; set; }

        public PdfImage BackgroundImage { get; set; }
    }

    public enum PdfGridImagePosition
    {
        /// <summary>The background image fills the cell.</summary>
        Stretch = 2,
    }

    public class PdfGridLayoutFormat : PdfLayoutFormat
    {
    }

    public class PdfGridLayoutResult : PdfLayoutResult
    {
        internal PdfGridLayoutResult(PdfPage page, RectangleF bounds) : base(page, bounds) { }
    }
}
