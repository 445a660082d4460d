// Stand-in for Android.Views.LayoutInflater of Mono.Android: builds the views a layout XML of the app
// (Resources/layout/*.xml) names. An element is a class: a plain name is an android.widget/view/webkit
// class, a dotted name is the Java name a type registers ([Register("a/b/C")]) or a managed type name.
// A view is built with its (Context, IAttributeSet) or (Context) constructor, else a binding class with
// its (IntPtr, JniHandleOwnership) constructor. Attributes kept: android:id, text, visibility, enabled,
// clickable, checked, entries (spinner items), max/progress, orientation, layout_width/height.
// <include layout="@layout/x"/> and <merge> work as on Android.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    [Register("android/view/LayoutInflater", DoNotGenerateAcw = true)]
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();
        private static readonly string[] plainNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        protected LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        /// <summary>
        /// Each call builds a new inflater, whereas Android returns the layout inflater service of
        /// the context.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            XElement xml = ResourceTable.LoadXml(resource);
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(root, xml);
                return root;
            }
            View view = Build(xml, root);
            // The top element's own layout_width and layout_height are never read, so AddView
            // gives it wrap_content. Android builds the top element's params from the root whether
            // or not it attaches.
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private View Build(XElement e, ViewGroup parent)
        {
            if (e.Name.LocalName == "include")
            {
                int layout = ResourceTable.Resolve((string)e.Attribute("layout"));
                XElement included = ResourceTable.LoadXml(layout);
                if (included.Name.LocalName == "merge")
                {
                    AddChildren(parent, included);
                    return null;
                }
                View v = Build(included, parent);
                // Of the include tag's own attributes, only id and visibility are applied. Android
                // also lets the include tag's layout_* attributes override those of the included
                // view.
                int id = ResourceTable.Resolve((string)e.Attribute(ResourceTable.AndroidNs + "id"));
                if (id != 0)
                    v.Id = id;
                string vis = (string)e.Attribute(ResourceTable.AndroidNs + "visibility");
                if (vis != null)
                    v.Visibility = ParseVisibility(vis);
                return v;
            }
            string name = e.Name.LocalName == "view" ? (string)e.Attribute("class") : e.Name.LocalName;
            var attrs = new XmlAttributeSet(e);
            View view = Create(name, attrs);
            Apply(view, e);
            if (view is ViewGroup group)
                AddChildren(group, e);
            return view;
        }

        private void AddChildren(ViewGroup parent, XElement e)
        {
            foreach (XElement c in e.Elements())
            {
                // The requestFocus tag is skipped, so its parent does not take focus as it would
                // on Android.
                if (c.Name.LocalName == "requestFocus")
                    continue;
                View child = Build(c, parent);
                if (child != null)
                    parent.AddView(child, LayoutParamsOf(parent, c));
            }
        }

        private View Create(string name, IAttributeSet attrs)
        {
            Type t = types.GetOrAdd(name, FindType);
            if (t == null)
                throw new InflateException("Binary XML file: Error inflating class " + name);
            View view;
            ConstructorInfo c;
            // Android accepts only the (Context, IAttributeSet) constructor. The fallbacks to
            // (Context) and to the binding-handle constructor exist only in this stub.
            if ((c = t.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) })) != null)
                view = (View)Invoke(c, Context, attrs);
            else if ((c = t.GetConstructor(new[] { typeof(Context) })) != null)
                view = (View)Invoke(c, Context);
            else if ((c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null)) != null)
                view = (View)Invoke(c, Java.Interop.JniObjectReference.NewFake().Handle, JniHandleOwnership.DoNotTransfer);
            else
                throw new InflateException("Binary XML file: Error inflating class " + name + ": no view constructor");
            if (view.Context == null)
                view.Context = Context;
            return view;
        }

        private static object Invoke(ConstructorInfo c, params object[] args)
        {
            try
            {
                return c.Invoke(args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>The managed view type of a layout element name.</summary>
        internal static Type FindType(string name)
        {
            if (!name.Contains("."))
                return plainNamespaces.Select(ns => typeof(View).Assembly.GetType(ns + name)).FirstOrDefault(t => t != null);
            var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(Types)
                .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            string jni = name.Replace('.', '/');
            return all.FirstOrDefault(t => t.GetCustomAttributes(typeof(RegisterAttribute), false)
                       .Cast<RegisterAttribute>().Any(r => r.Name == jni))
                ?? all.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                ?? (LoadReferences() ? FindType(name) : null);
        }

        private static bool referencesLoaded;

        /// <summary>Loads the assemblies the loaded ones reference (a view class may sit in one no code touched yet).</summary>
        private static bool LoadReferences()
        {
            if (referencesLoaded)
                return false;
            referencesLoaded = true;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList())
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    try
                    {
                        Assembly.Load(r);
                    }
                    catch (System.IO.IOException)
                    {
                    }
                    catch (BadImageFormatException)
                    {
                    }
            return true;
        }

        private static Type[] Types(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        private void Apply(View view, XElement e)
        {
            string A(string n) => (string)e.Attribute(ResourceTable.AndroidNs + n);
            int id = ResourceTable.Resolve(A("id"));
            if (id != 0)
                view.Id = id;
            if (A("visibility") != null)
                view.Visibility = ParseVisibility(A("visibility"));
            if (A("enabled") != null)
                view.Enabled = A("enabled") != "false";
            if (A("clickable") != null)
                view.Clickable = A("clickable") == "true";
            if (view is TextView tv && A("text") != null)
                tv.Text = ResourceTable.Text(A("text"));
            if (view is CompoundButton cb && A("checked") != null)
                cb.Checked = A("checked") == "true";
            if (view is AbsSpinner sp && A("entries") != null)
            {
                var adapter = ArrayAdapter.CreateFromResource(Context, ResourceTable.Resolve(A("entries")), Android.Resource.Layout.SimpleSpinnerItem);
                sp.Adapter = adapter;
            }
            if (view is ProgressBar pb)
            {
                if (A("max") != null)
                    pb.Max = int.Parse(A("max"), CultureInfo.InvariantCulture);
                if (A("progress") != null)
                    pb.Progress = int.Parse(A("progress"), CultureInfo.InvariantCulture);
            }
            if (view is LinearLayout ll && A("orientation") != null)
                ll.Orientation = A("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }

        private static ViewStates ParseVisibility(string v)
            => v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

        private static ViewGroup.LayoutParams LayoutParamsOf(ViewGroup parent, XElement e)
        {
            int Size(string v)
            {
                // A missing size becomes wrap_content here, whereas Android throws. Units other
                // than dp, dip and sp count as px, and a reference such as "@dimen/x" has no
                // leading digits, so it gives 0.
                if (v == null || v == "wrap_content")
                    return ViewGroup.LayoutParams.WrapContent;
                if (v == "match_parent" || v == "fill_parent")
                    return ViewGroup.LayoutParams.MatchParent;
                string n = new string(v.TakeWhile(ch => char.IsDigit(ch) || ch == '.' || ch == '-').ToArray());
                float f = n.Length == 0 ? 0 : float.Parse(n, CultureInfo.InvariantCulture);
                return (int)TypedValue.ApplyDimension(v.EndsWith("dp") || v.EndsWith("dip") ? ComplexUnitType.Dip
                    : v.EndsWith("sp") ? ComplexUnitType.Sp : ComplexUnitType.Px, f, Host.DisplayMetrics);
            }
            int w = Size((string)e.Attribute(ResourceTable.AndroidNs + "layout_width"));
            int h = Size((string)e.Attribute(ResourceTable.AndroidNs + "layout_height"));
            string behavior = (string)e.Attribute(ResourceTable.AppNs + "layout_behavior");
            // Only CoordinatorLayout gets its own params type, and its behavior is set only for
            // names containing BottomSheet. Android asks the parent to generate params from the
            // attributes, so the params of other parent types, such as LinearLayout weights, are
            // not built here.
            return parent is Android.Support.Design.Widget.CoordinatorLayout ? new Android.Support.Design.Widget.CoordinatorLayout.LayoutParams(w, h)
                {
                    Behavior = behavior != null && behavior.Contains("BottomSheet") ? new Android.Support.Design.Widget.BottomSheetBehavior() : null
                }
                : new ViewGroup.LayoutParams(w, h);
        }

        /// <summary>The attributes of one layout element, as handed to a view constructor.</summary>
        private sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly XAttribute[] attributes;

            public XmlAttributeSet(XElement e)
            {
                attributes = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
            }

            public string GetAttributeValue(string namespaceUri, string name)
                => (string)attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri));
        }
    }

    public class InflateException : Android.Util.AndroidRuntimeException
    {
        public InflateException(string message) : base(message) { }
    }
}
