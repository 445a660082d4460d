// Stand-in for Android.Widget adapters and adapter views of Mono.Android: ArrayAdapter (items from a code
// list or, by CreateFromResource, from a string-array of the app's Resources/values), Spinner with its
// selection and ItemSelected. As on Android, a selection change (also the first selection after an
// adapter is set) is reported once, from the main loop, not inside SetSelection.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    [Register("android/widget/ArrayAdapter", DoNotGenerateAcw = true)]
    public class ArrayAdapter : Java.Lang.Object, ISpinnerAdapter
    {
        private readonly List<Java.Lang.Object> items;

        public ArrayAdapter(Context context, int textViewResourceId, IList<Java.Lang.Object> objects)
        {
            items = objects.ToList();
        }

        /// <summary>An adapter over the items of the string-array resource textArrayResId.</summary>
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
            => new ArrayAdapter(context, textViewResId, ResourceTable.GetStringArray(textArrayResId).Select(s => (Java.Lang.Object)new Java.Lang.String(s)).ToList());

        public int Count => items.Count;

        public Java.Lang.Object GetItem(int position) => items[position];

        public long GetItemId(int position) => position;

        /// <summary>
        /// The layout id is not kept in this stub, unlike Android's ArrayAdapter, which uses it to
        /// inflate the views of the drop-down list.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
    }

    [Register("android/widget/ArrayAdapter", DoNotGenerateAcw = true)]
    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
            : base(context, textViewResourceId, objects.Select(v => v as Java.Lang.Object ?? (v == null ? null : new Java.Lang.String(v.ToString()))).ToList())
        {
        }
    }

    [Register("android/widget/AdapterView", DoNotGenerateAcw = true)]
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        public const long InvalidRowId = long.MinValue;

        protected AdapterView(Context context) : base(context) { }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IAdapter RawAdapter { get; protected set; }

        public int Count => RawAdapter?.Count ?? 0;

        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter == null || position < 0 || position >= RawAdapter.Count ? null : RawAdapter.GetItem(position);

        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;

        public virtual Java.Lang.Object SelectedItem => GetItemAtPosition(SelectedItemPosition);

        public virtual long SelectedItemId => SelectedItemPosition < 0 || RawAdapter == null ? InvalidRowId : RawAdapter.GetItemId(SelectedItemPosition);

        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        private int notifiedPosition = InvalidPosition;
        private bool notifyPosted;

        /// <summary>Reports a changed selection once, from the main loop (Android's checkSelectionChanged).</summary>
        protected void SelectionChanged()
        {
            if (notifyPosted)
                return;
            notifyPosted = true;
            MainLoop.Post(() =>
            {
                notifyPosted = false;
                int position = SelectedItemPosition;
                if (position == notifiedPosition)
                    return;
                notifiedPosition = position;
                if (position >= 0)
                {
                    long id = SelectedItemId;
                    // The view argument is always null in this stub, unlike Android, which passes
                    // the view of the selected item.
                    OnItemSelectedListener?.OnItemSelected(this, null, position, id);
                    ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, id));
                }
                else
                    OnItemSelectedListener?.OnNothingSelected(this);
            });
        }

        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    [Register("android/widget/AbsSpinner", DoNotGenerateAcw = true)]
    public abstract class AbsSpinner : AdapterView
    {
        protected AbsSpinner(Context context) : base(context) { }

        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Setting an adapter selects its first item (or none if it is empty).</summary>
        public ISpinnerAdapter Adapter
        {
            get => (ISpinnerAdapter)RawAdapter;
            set
            {
                RawAdapter = value;
                SelectedItemPosition = value != null && value.Count > 0 ? 0 : InvalidPosition;
                ShowSelection();
                SelectionChanged();
            }
        }

        /// <summary>As Android lays out the selected item's view (the item layout's text view) as the
        /// spinner's only child.</summary>
        private void ShowSelection()
        {
            if (SelectedItemPosition < 0)
            {
                RemoveAllViews();
                return;
            }
            if (ChildCount == 0)
                AddView(new TextView(Context));
            ((TextView)GetChildAt(0)).Text = SelectedItem?.ToString() ?? "";
        }

        public void SetSelection(int position)
        {
            if (RawAdapter == null || position < 0)
                return;
            // Android fails here too (at the next layout, when the adapter is asked for the item)
            if (position >= RawAdapter.Count)
                throw new Java.Lang.IndexOutOfBoundsException("Invalid index " + position + ", size is " + RawAdapter.Count);
            if (position == SelectedItemPosition)
                return;
            SelectedItemPosition = position;
            ShowSelection();
            SelectionChanged();
        }
    }

    [Register("android/widget/Spinner", DoNotGenerateAcw = true)]
    public class Spinner : AbsSpinner
    {
        /// <summary>
        /// A click opens no drop-down list in this stub, unlike Android, whose Spinner shows its
        /// popup of items on performClick.
        /// </summary>
        public Spinner(Context context) : base(context) { Clickable = true; }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }
}
