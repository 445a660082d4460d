// Stand-in for Android.Graphics of Mono.Android: Color (ARGB value type with Android's parseColor),
// Rect, Bitmap (ARGB pixels, Compress writes a real PNG through System.Drawing),
// BitmapFactory (decodes the app's drawable files), and the Canvas/Paint/Path/ColorFilter/Typeface/
// PorterDuff types the bindings pass by handle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Content.Res;
using Android.Runtime;
using Android.StandIn;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a)
        {
            argb = ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
        }

        public byte A => (byte)((argb >> 24) & 0xFF);
        public byte R => (byte)((argb >> 16) & 0xFF);
        public byte G => (byte)((argb >> 8) & 0xFF);
        public byte B => (byte)(argb & 0xFF);

        public static implicit operator int(Color c) => c.argb;

        public static bool operator ==(Color a, Color b) => a.argb == b.argb;

        public static bool operator !=(Color a, Color b) => a.argb != b.argb;

        public override bool Equals(object obj) => obj is Color c && c.argb == argb;

        public override int GetHashCode() => argb;

        public override string ToString() => "Color [A=" + A + ", R=" + R + ", G=" + G + ", B=" + B + "]";

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        private static readonly Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "black", unchecked((int)0xFF000000) }, { "darkgray", unchecked((int)0xFF444444) }, { "gray", unchecked((int)0xFF888888) },
            { "lightgray", unchecked((int)0xFFCCCCCC) }, { "white", unchecked((int)0xFFFFFFFF) }, { "red", unchecked((int)0xFFFF0000) },
            { "green", unchecked((int)0xFF00FF00) }, { "blue", unchecked((int)0xFF0000FF) }, { "yellow", unchecked((int)0xFFFFFF00) },
            { "cyan", unchecked((int)0xFF00FFFF) }, { "magenta", unchecked((int)0xFFFF00FF) }, { "aqua", unchecked((int)0xFF00FFFF) },
            { "fuchsia", unchecked((int)0xFFFF00FF) }, { "darkgrey", unchecked((int)0xFF444444) }, { "grey", unchecked((int)0xFF888888) },
            { "lightgrey", unchecked((int)0xFFCCCCCC) }, { "lime", unchecked((int)0xFF00FF00) }, { "maroon", unchecked((int)0xFF800000) },
            { "navy", unchecked((int)0xFF000080) }, { "olive", unchecked((int)0xFF808000) }, { "purple", unchecked((int)0xFF800080) },
            { "silver", unchecked((int)0xFFC0C0C0) }, { "teal", unchecked((int)0xFF008080) },
        };

        /// <summary>Android's parseColor: "#RRGGBB", "#AARRGGBB" or a colour name; anything else throws.</summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#", StringComparison.Ordinal)
                && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
                return new Color(unchecked((int)(colorString.Length == 7 ? v | 0xFF000000 : v)));
            if (colorString != null && names.TryGetValue(colorString, out int named))
                return new Color(named);
            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF008000));
        public static Color Gray => new Color(unchecked((int)0xFF808080));
        public static Color Lime => new Color(unchecked((int)0xFF00FF00));
    }

    public class Rect : Java.Lang.Object
    {
        public Rect() { }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    /// <summary>An ARGB pixel bitmap.</summary>
    [Register("android/graphics/Bitmap", DoNotGenerateAcw = true)]
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly int[] pixels;

        private Bitmap(int width, int height)
        {
            if (width <= 0 || height <= 0)
                throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            Width = width;
            Height = height;
            pixels = new int[width * height];
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>A blank (transparent) bitmap, e.g. for a view snapshot to draw into with SetPixels.</summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        public void SetPixels(int[] src, int offset, int stride, int x, int y, int width, int height)
        {
            // There is no bounds check. If x + width is past Width, a row spills into the next row
            // instead of throwing IllegalArgumentException as Android does. Only rows that run
            // past the array's end make Array.Copy throw.
            for (int row = 0; row < height; row++)
                Array.Copy(src, offset + row * stride, pixels, (y + row) * Width + x, width);
        }

        /// <summary>Writes the pixels as PNG to the stream (the only format the app asks for).</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // The format and quality arguments are ignored, and the result is always true. A write
            // failure surfaces as a System.Drawing exception instead of Android's false return.
            using (System.Drawing.Bitmap b = ToDrawing())
                b.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return true;
        }

        internal System.Drawing.Bitmap ToDrawing()
        {
            var b = new System.Drawing.Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            var data = b.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, b.PixelFormat);
            for (int row = 0; row < Height; row++)
                System.Runtime.InteropServices.Marshal.Copy(pixels, row * Width, data.Scan0 + row * data.Stride, Width);
            b.UnlockBits(data);
            return b;
        }

        internal static Bitmap FromDrawing(System.Drawing.Bitmap source)
        {
            var bitmap = new Bitmap(source.Width, source.Height);
            using (var b = new System.Drawing.Bitmap(source.Width, source.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (var g = System.Drawing.Graphics.FromImage(b))
                    g.DrawImage(source, 0, 0, source.Width, source.Height);
                var data = b.LockBits(new System.Drawing.Rectangle(0, 0, b.Width, b.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, b.PixelFormat);
                for (int row = 0; row < b.Height; row++)
                    System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + row * data.Stride, bitmap.pixels, row * b.Width, b.Width);
                b.UnlockBits(data);
            }
            return bitmap;
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config() { }

            public static readonly Config Argb8888 = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            private CompressFormat() { }

            public static readonly CompressFormat Png = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        /// <summary>Decodes an image file of the app's drawables; null when the resource is not a bitmap file.</summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            // The Resources argument is ignored, and the image keeps its file size. Android scales
            // drawable resources from their density folder to the screen density.
            string file = ResourceTable.FileOf(id);
            return file == null || file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? null : DecodeFile(file);
        }

        public static Bitmap DecodeFile(string pathName)
        {
            if (!System.IO.File.Exists(pathName))
                return null;
            // A file that exists but is not a readable image throws from System.Drawing here.
            // Android's decodeFile returns null in that case.
            using (var image = new System.Drawing.Bitmap(pathName))
                return Bitmap.FromDrawing(image);
        }
    }

    [Register("android/graphics/Canvas", DoNotGenerateAcw = true)]
    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }

        protected Canvas(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/graphics/Paint", DoNotGenerateAcw = true)]
    public class Paint : Java.Lang.Object
    {
        public Paint() { }

        protected Paint(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/graphics/Path", DoNotGenerateAcw = true)]
    public class Path : Java.Lang.Object
    {
        public Path() { }

        protected Path(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/graphics/ColorFilter", DoNotGenerateAcw = true)]
    public class ColorFilter : Java.Lang.Object
    {
        public ColorFilter() { }

        protected ColorFilter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/graphics/Typeface", DoNotGenerateAcw = true)]
    public class Typeface : Java.Lang.Object
    {
        protected Typeface(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("android/graphics/PorterDuff", DoNotGenerateAcw = true)]
    public class PorterDuff : Java.Lang.Object
    {
        /// <summary>
        /// This stub has no members. On Android, Mode is an enum of blend modes such as SrcIn and
        /// Multiply.
        /// </summary>
        [Register("android/graphics/PorterDuff$Mode", DoNotGenerateAcw = true)]
        public sealed class Mode : Java.Lang.Object
        {
            private Mode() { }
        }
    }
}
