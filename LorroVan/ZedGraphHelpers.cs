using System.Drawing;
using ZedGraph;

namespace LorroVan
{
    /// <summary>
    /// Curve forms the controllers ask of ZedGraph that version 5.2.1 has no constructor for.
    /// </summary>
    public static class ZedGraphHelpers
    {
        /// <summary>
        /// A curve of the given points drawn with symbols of the given size; lineVisible false
        /// leaves only the symbols (cursors and test points).
        /// </summary>
        public static LineItem NewLineItem(string label, double[] x, double[] y, Color color, SymbolType symbolType, float size, bool lineVisible = true)
        {
            LineItem lineItem = new LineItem(label, x, y, color, symbolType);
            lineItem.Symbol.Size = size;
            lineItem.Line.IsVisible = lineVisible;
            return lineItem;
        }
    }
}
