// Stand-in for com.refractored.PagerSlidingTabStrip (the PagerSlidingTabStrip component for Xamarin.Android):
// a horizontal strip holding one tab (a text view with the page's title) per page of a ViewPager. A tap
// on a tab shows its page, a tap on the tab of the page shown tells the reselected listener; the pager's
// page changes mark the selected tab and go on to the strip's OnPageChangeListener.
using System.Globalization;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Widget;

namespace com.refractored
{
    public interface IOnTabReselectedListener
    {
        void OnTabReselected(int position);
    }

    public class PagerSlidingTabStrip : HorizontalScrollView
    {
        private readonly LinearLayout tabsContainer;
        private readonly PageListener pageListener;
        private ViewPager pager;
        private bool textAllCaps = true;

        public PagerSlidingTabStrip(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            tabsContainer = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            AddView(tabsContainer);
            pageListener = new PageListener(this);
        }

        /// <summary>Tab titles in capitals (the default).</summary>
        public bool TextAllCaps
        {
            get => textAllCaps;
            set
            {
                textAllCaps = value;
                UpdateTabs();
            }
        }

        /// <summary>Told of the pager's page changes (the strip itself listens to the pager).</summary>
        public ViewPager.IOnPageChangeListener OnPageChangeListener { get; set; }

        public IOnTabReselectedListener OnTabReselectedListener { get; set; }

        /// <summary>Makes a tab for each page of the pager's adapter and follows the pager.</summary>
        public void SetViewPager(ViewPager pager)
        {
            if (pager.Adapter == null)
                throw new Java.Lang.IllegalStateException("ViewPager does not have adapter instance.");
            this.pager = pager;
            pager.AddOnPageChangeListener(pageListener);
            tabsContainer.RemoveAllViews();
            for (int i = 0; i < pager.Adapter.Count; i++)
            {
                int position = i;
                var tab = new TextView(Context) { Clickable = true };
                tab.Click += (sender, e) =>
                {
                    if (this.pager.CurrentItem != position)
                        this.pager.CurrentItem = position;
                    else
                        OnTabReselectedListener?.OnTabReselected(position);
                };
                tabsContainer.AddView(tab);
            }
            UpdateTabs();
        }

        /// <summary>Titles and the selected mark of the tabs.</summary>
        private void UpdateTabs()
        {
            if (pager?.Adapter == null)
                return;
            for (int i = 0; i < tabsContainer.ChildCount; i++)
            {
                var tab = (TextView)tabsContainer.GetChildAt(i);
                string title = pager.Adapter.GetPageTitleFormatted(i)?.ToString() ?? "";
                tab.Text = textAllCaps ? title.ToUpper(CultureInfo.CurrentCulture) : title;
                tab.Selected = i == pager.CurrentItem;
            }
        }

        private sealed class PageListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            private readonly PagerSlidingTabStrip strip;

            public PageListener(PagerSlidingTabStrip strip)
            {
                this.strip = strip;
            }

            public void OnPageScrollStateChanged(int state) => strip.OnPageChangeListener?.OnPageScrollStateChanged(state);

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
                => strip.OnPageChangeListener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);

            public void OnPageSelected(int position)
            {
                strip.UpdateTabs();
                strip.OnPageChangeListener?.OnPageSelected(position);
            }
        }
    }
}
