using System.Drawing;
using ZedGraph;

namespace QuareLia.DataManager
{
    /// <summary>
    /// A vector-view arrow that carries its own label. ZedGraph's ArrowObj has no title, so the
    /// label rides along as a TextObj; DoChangeSizeScale tells whether the arrow head follows the
    /// zoom of the pane.
    /// </summary>
    public class VectorViewArrowObj : ArrowObj
    {
        public VectorViewArrowObj(Color color, float size, double x1, double y1, double x2, double y2)
            : base(color, size, x1, y1, x2, y2)
        {
        }

        public TextObj Title { get; set; }

        public bool DoChangeSizeScale { get; set; } = true;
    }
}
