/*
 * Reads the app's .cs files (outside bin and obj, and without the three copied Helpers files),
 * joins the parts of each class by namespace and class name, and maps each receiver to the layouts
 * it shows. Each id looked up on a receiver with a known layout is then found by inflating those
 * layouts, and its view's type or one of its base types must match the cast or generic argument.
 * Layouts inflate once into a static cache. All failures are gathered so that one run reports
 * every gap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.StandIn;
using Android.Views;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// Every screen of the app (activity, fragment, dialog) shows a layout of its Resources/ and then
    /// looks its views up by id: inflated through the Android stand-in, each layout must hold every id
    /// the screen's code looks up in it, as a view of the type the code asks for.
    /// </summary>
    [Collection("Android stand-in")] // ResourceTable's app resources are process-wide
    public class ScreenLayoutTests
    {
        // `x.SetContentView(Resource.Layout.L)`, `x = … Inflate(Resource.Layout.L …` and
        // `x.FindViewById<T>(Resource.Id.I)` / `(T)x.FindViewById(Resource.Id.I)`; no x means the activity.
        private static readonly Regex Shows = new Regex(@"(?:\b(\w+)\.)?SetContentView\(\s*Resource\.Layout\.(\w+)\s*\)|\b(\w+)\s*=\s*[\w.()]*Inflate\(\s*Resource\.Layout\.(\w+)");
        /// <summary>
        /// Group 1 is a cast type, 2 the receiver, 3 a generic argument and 4 the id. For example,
        /// `(Button)v.FindViewById(Resource.Id.ok)` gives Button, v and ok; with neither a cast nor
        /// a generic, the type is empty and only the id's presence is checked.
        /// </summary>
        private static readonly Regex LooksUp = new Regex(@"(?:\(([\w.]+)\)\s*)?(?:\b(\w+)\.)?FindViewById(?:<([\w.]+)>)?\(\s*Resource\.Id\.(\w+)\s*\)");
        /// <summary>
        /// Takes the first class after the namespace, so a file declaring several classes is filed
        /// under its first one.
        /// </summary>
        private static readonly Regex ClassName = new Regex(@"namespace\s+([\w.]+)[\s\S]*?^\s*(?:(?:public|internal|sealed|static|abstract|partial)\s+)*class\s+(\w+)", RegexOptions.Multiline);

        [Fact]
        public void EveryIdAScreenLooksUpIsAViewOfItsTypeInTheLayoutTheScreenShows()
        {
            // The layouts name views of the binding parts and stand-ins; their assemblies load as the
            // screens' code that uses them would load them.
            GC.KeepAlive(new[] { typeof(Com.Jjoe64.Graphview.GraphView), typeof(com.refractored.PagerSlidingTabStrip), typeof(ImageViews.Photo.PhotoView),
                typeof(Com.Github.Talravan.Android.Spinkit.SpinKitView), typeof(Soldania.Fab.FloatingActionMenu) });
            ResourceTable.ResourceClass = typeof(global::PelsaTro.Resource);
            string app = AppScreens.AppFolder();
            ResourceTable.ResourceDirectory = Path.Combine(app, "Resources");
            string[] copies = { "Content.cs", "Multipliers.cs", "ContentChangedEventArgs.cs" };
            // Partial classes share one key and are joined, so a layout shown in one file covers
            // lookups made in another.
            var screens = Directory.GetFiles(app, "*.cs", SearchOption.AllDirectories)
                .Where(f => !f.StartsWith(Path.Combine(app, "bin")) && !f.StartsWith(Path.Combine(app, "obj")))
                .Where(f => !(Path.GetFileName(Path.GetDirectoryName(f)) == "Helpers" && copies.Contains(Path.GetFileName(f))))
                .Select(f => File.ReadAllText(f))
                .Where(text => ClassName.IsMatch(text))
                .GroupBy(text => ClassName.Match(text).Groups[1].Value + "." + ClassName.Match(text).Groups[2].Value, (name, pieces) => string.Join("\n", pieces));

            var missing = new List<string>();
            int checkedIds = 0;
            foreach (string code in screens)
            {
                string screen = ClassName.Match(code).Groups[2].Value;
                // A SetContentView match is keyed by its receiver or "this", an Inflate match by
                // the variable it assigns. One receiver may map to several layouts.
                var layouts = Shows.Matches(code).Cast<Match>()
                    .ToLookup(m => m.Groups[2].Success ? (m.Groups[1].Success ? m.Groups[1].Value : "this") : m.Groups[3].Value,
                              m => m.Groups[2].Success ? m.Groups[2].Value : m.Groups[4].Value);
                foreach (Match m in LooksUp.Matches(code))
                {
                    string receiver = m.Groups[2].Success ? m.Groups[2].Value : "this";
                    // Namespace qualifiers are dropped so the name compares with the plain names
                    // TypeNames yields.
                    string type = (m.Groups[3].Success ? m.Groups[3].Value : m.Groups[1].Value).Split('.').Last();
                    string id = m.Groups[4].Value;
                    // Lookups on receivers with no layout seen in this class are skipped and not
                    // counted.
                    if (!layouts.Contains(receiver))
                        continue;
                    checkedIds++;
                    // The id passes if any of the receiver's layouts holds it, and the first view
                    // found decides the type check.
                    View view = layouts[receiver]
                        .Select(layout => Inflate(layout).FindViewById(ResourceTable.IdOf("id", id)))
                        .FirstOrDefault(v => v != null);
                    if (view == null)
                        missing.Add(screen + ": " + id + " not in " + string.Join("/", layouts[receiver].Distinct()));
                    else if (type != "" && !TypeNames(view.GetType()).Contains(type))
                        missing.Add(screen + ": " + id + " is " + view.GetType().Name + ", not " + type);
                }
            }
            // Fails if the regexes match too little, even when nothing is missing.
            Assert.True(checkedIds > 1000, checkedIds + " lookups found");
            Assert.Empty(missing.Distinct());
        }

        private static readonly Dictionary<string, View> inflated = new Dictionary<string, View>();

        private static View Inflate(string layout)
        {
            // Inflated without a parent and cached by layout name.
            if (!inflated.TryGetValue(layout, out View root))
                inflated[layout] = root = LayoutInflater.From(Application.Context).Inflate(ResourceTable.IdOf("layout", layout), null, false);
            return root;
        }

        private static IEnumerable<string> TypeNames(Type t)
        {
            // Walks from the view's class up to object, so a lookup cast to a base type such as
            // View accepts any derived view.
            for (; t != null; t = t.BaseType)
                yield return t.Name;
        }
    }
}
