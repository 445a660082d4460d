// What the person sees: the activity shown and the dialogs over it, one line per view that has an id, a
// text or a state (indented by nesting), then the menus. Only what is shown (a pager's current page, a
// closed drawer's content) unless `screen all`, which lists every view with its visibility.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace AppHost
{
    internal static class Screen
    {
        private static string lastShown;
        private static bool showPosted;

        /// <summary>Prints the screen when it differs from the one printed last (or always, if forced); false
        /// if it was not printed.</summary>
        internal static bool Show(bool force = false, bool all = false)
        {
            string text = Render(all);
            if (!force && text == lastShown)
                return false;
            lastShown = text;
            Program.Say(text);
            return true;
        }

        /// <summary>Prints the screen once things have settled (a new activity lays out, posts run).</summary>
        internal static void ShowSoon()
        {
            if (showPosted)
                return;
            showPosted = true;
            MainLoop.PostDelayed(() =>
            {
                showPosted = false;
                Show();
            }, 300);
        }

        private static readonly HashSet<View> alertsTold = new HashSet<View>();

        /// <summary>An alert banner (Alerter) shows for 3 s at the top of the activity: told when it comes.</summary>
        internal static void TellNewAlerts()
        {
            if (!(Host.CurrentActivity?.Window.DecorView is ViewGroup decor))
                return;
            for (int i = 0; i < decor.ChildCount; i++)
            {
                View v = decor.GetChildAt(i);
                if (v.GetType().Name == "Alert" && alertsTold.Add(v))
                    Program.Say("[alert] " + string.Join(": ", Host.VisibleViews(v).OfType<TextView>().Select(t => t.Text)));
            }
        }

        internal static string Render(bool all)
        {
            Activity activity = Host.CurrentActivity;
            if (activity == null)
                return "(no activity: the app is closed; `start <Activity>` or `quit`)";
            var b = new StringBuilder();
            b.Append("== ").Append(activity.GetType().Name).Append(Host.KeyboardShown ? " (keyboard shown)" : "").AppendLine(" ==");
            Tree(b, activity.Window.DecorView, all);
            foreach (Dialog d in Host.ShowingDialogs)
            {
                b.Append("-- dialog ").Append(d.GetType().Name).AppendLine(" --");
                Tree(b, d.Window.DecorView, all);
            }
            foreach (View v in Host.VisibleViews(Host.TopView).Concat(Host.AllViews(activity.Window.DecorView)).Distinct())
            {
                if (v is Android.Support.Design.Widget.NavigationView nav)
                    Menu(b, "drawer menu" + (IsDrawerOpen(nav) ? "" : " (drawer closed)"), nav.Menu);
                else if (v is Android.Support.V7.Widget.Toolbar bar && v.IsShown)
                    Menu(b, "toolbar menu", bar.Menu);
            }
            return b.ToString().TrimEnd();
        }

        private static bool IsDrawerOpen(View nav)
        {
            for (View v = nav; v != null; v = v.Parent as View)
                if (v.Parent is Android.Support.V4.Widget.DrawerLayout d)
                    return d.IsOpen;
            return true;
        }

        private static void Menu(StringBuilder b, string title, IMenu menu)
        {
            if (menu.Size() == 0)
                return;
            b.Append(title).Append(':');
            for (int i = 0; i < menu.Size(); i++)
            {
                IMenuItem item = menu.GetItem(i);
                b.Append(' ').Append(ResourceTable.NameOf(item.ItemId) ?? item.ItemId.ToString()).Append(" '").Append(item.TitleFormatted).Append('\'');
            }
            b.AppendLine();
        }

        private static void Tree(StringBuilder b, View root, bool all)
        {
            var shown = new HashSet<View>(Host.VisibleViews(root));
            Walk(b, root, 0, all, shown);
        }

        private static void Walk(StringBuilder b, View v, int depth, bool all, HashSet<View> shown)
        {
            if (!all && !shown.Contains(v))
                return;
            string line = Describe(v, all, shown.Contains(v));
            if (line != null)
            {
                b.Append(' ', 2 * depth).AppendLine(line);
                depth++;
            }
            if (v is ViewGroup g && !(v is AbsSpinner))
                for (int i = 0; i < g.ChildCount; i++)
                    Walk(b, g.GetChildAt(i), depth, all, shown);
        }

        /// <summary>"Type#id 'text' [state]", or null for a view with nothing to tell (a plain layout).</summary>
        internal static string Describe(View v, bool all, bool isShown)
        {
            string id = v.Id == View.NoId || v.Id == Android.Resource.Id.Content ? null : ResourceTable.NameOf(v.Id);
            var s = new StringBuilder(v.GetType().Name);
            if (id != null)
                s.Append('#').Append(id);
            bool tell = id != null;
            if (v.GetType().Name == "Alert")
            {
                s.Insert(0, "[alert] ");
                tell = true;
            }
            if (v is TextView t && t.Text.Length > 0)
            {
                s.Append(" '").Append(t.Text.Replace("\n", "\\n")).Append('\'');
                tell = true;
            }
            if (v is CompoundButton c)
            {
                s.Append(c.Checked ? " [x]" : " [ ]");
                tell = true;
            }
            if (v is AbsSpinner sp)
            {
                s.Append(" = '").Append(sp.SelectedItem).Append("' (").Append(sp.SelectedItemPosition).Append(" of 0..").Append(sp.Count - 1).Append(')');
                tell = true;
            }
            if (v is ProgressBar p && p.Progress > 0)
                s.Append(" progress ").Append(p.Progress).Append('/').Append(p.Max);
            if (v is ImageView img && img.ImageResourceId != 0)
                s.Append(" image=").Append(ResourceTable.NameOf(img.ImageResourceId));
            if (v.BackgroundResourceId != 0 && (tell || v is ImageView))
                s.Append(" bg=").Append(ResourceTable.NameOf(v.BackgroundResourceId));
            if (v is EditText && v.IsFocused)
                s.Append(" (focused)");
            if (v.Selected)
                s.Append(" (selected)");
            if (!v.Enabled)
                s.Append(" (disabled)");
            if (all && !isShown)
                s.Append(v.Visibility == ViewStates.Visible ? " (hidden)" : v.Visibility == ViewStates.Gone ? " (gone)" : " (invisible)");
            return tell || (v is ImageView && v.BackgroundResourceId != 0) ? s.ToString() : null;
        }
    }
}
