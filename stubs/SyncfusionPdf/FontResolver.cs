// Part of the Syncfusion.Pdf stand-in: the faces behind PdfFontFamily.Helvetica for PDFsharp. Helvetica
// ships as no font file, so the nearest sans-serif TrueType face the machine has stands for it:
// Liberation Sans (Helvetica's metrics), Arial, else DejaVu Sans.
using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace Syncfusion.Pdf
{
    internal sealed class FontResolver : IFontResolver
    {
        private static readonly object gate = new object();

        private static readonly string[] folders =
        {
            "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
        };

        private static readonly string[] regular = { "LiberationSans-Regular.ttf", "arial.ttf", "DejaVuSans.ttf" };
        private static readonly string[] bold = { "LiberationSans-Bold.ttf", "arialbd.ttf", "DejaVuSans-Bold.ttf" };

        /// <summary>Makes PDFsharp ask this resolver (unless the program set one of its own).</summary>
        internal static void Install()
        {
            lock (gate)
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new FontResolver();
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            => new FontResolverInfo(isBold ? "sans-bold" : "sans");

        public byte[] GetFont(string faceName)
        {
            string[] names = faceName == "sans-bold" ? bold : regular;
            foreach (string name in names)
                foreach (string folder in folders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f)))
                {
                    string file = Directory.EnumerateFiles(folder, "*.ttf", SearchOption.AllDirectories)
                        .FirstOrDefault(f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
                    if (file != null)
                        return File.ReadAllBytes(file);
                }
            throw new FileNotFoundException("No sans-serif font for Helvetica: none of " + string.Join(", ", names) + " is installed");
        }
    }
}
