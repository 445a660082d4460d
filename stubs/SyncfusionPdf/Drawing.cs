// Stand-in for Syncfusion.Drawing (Syncfusion's portable drawing structs used by Syncfusion.Pdf):
// PointF, SizeF, RectangleF and Color, as far as the app's report code uses them.
namespace Syncfusion.Drawing
{
    public struct PointF
    {
        public static readonly PointF Empty = new PointF();

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public struct SizeF
    {
        public SizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }

        public float Height { get; set; }
    }

    public struct RectangleF
    {
        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public float Bottom => Y + Height;
    }

    public struct Color
    {
        private Color(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public static Color LightGray => new Color(255, 211, 211, 211);
    }
}
