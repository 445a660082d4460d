// Stand-in for Android.Graphics.Drawables of Mono.Android: the abstract Drawable the bindings implement,
// and the drawables the app makes (colour, gradient, layer, animation list, bitmap). A drawable resource
// becomes the kind its file is (an animation-list, layer-list or shape XML, else a bitmap).
using System;
using System.Xml.Linq;
using Android.Runtime;
using Android.StandIn;

namespace Android.Graphics.Drawables
{
    [Register("android/graphics/drawable/Drawable", DoNotGenerateAcw = true)]
    public abstract class Drawable : Java.Lang.Object
    {
        protected Drawable() { }

        protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Opacity { get; }

        public abstract void Draw(Canvas canvas);

        public abstract void SetAlpha(int alpha);

        public abstract void SetColorFilter(ColorFilter colorFilter);

        /// <summary>The drawable of a resource id; NotFoundException if the app has no such resource (file).</summary>
        internal static Drawable FromResource(int id)
        {
            var kind = ResourceTable.Lookup(id)?.Key;
            if (kind == "color" || kind == "android:color")
                return new ColorDrawable(new Color(ResourceTable.GetColor(id)));
            string file = ResourceTable.FileOf(id);
            if (file == null)
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x")
                    + (kind == null ? "" : " (" + kind + "/" + ResourceTable.NameOf(id) + ": no file under " + ResourceTable.ResourceDirectory + ")"));
            string root = file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? XDocument.Load(file).Root.Name.LocalName : null;
            if (root == "animation-list")
                return new AnimationDrawable();
            if (root == "layer-list")
                return new LayerDrawable(new Drawable[0]);
            if (root == "shape")
                return new GradientDrawable();
            return new BitmapDrawable();
        }
    }

    /// <summary>Base of the stand-in's own drawables: they draw nothing.</summary>
    public abstract class PlainDrawable : Drawable
    {
        public override int Opacity => -3;

        public override void Draw(Canvas canvas) { }

        public override void SetAlpha(int alpha) { }

        public override void SetColorFilter(ColorFilter colorFilter) { }
    }

    public class ColorDrawable : PlainDrawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    /// <summary>An image file of the app's drawables.</summary>
    public class BitmapDrawable : PlainDrawable
    {
        internal BitmapDrawable() { }
    }

    public class GradientDrawable : PlainDrawable
    {
        public void SetColor(int argb) { }
    }

    public class LayerDrawable : PlainDrawable
    {
        public LayerDrawable(Drawable[] layers) { }

        public void SetLayerInsetTop(int index, int top) { }
    }

    public class AnimationDrawable : PlainDrawable
    {
        public void Start() { }
    }
}
