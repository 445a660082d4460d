using Android.Support.V4.App;

namespace PelsaTro
{
    /// <summary>
    /// A ViewPagerAdapter whose pages carry the titles the tab strip shows. Pages and titles are
    /// paired by position; the page count is the number of fragments, so titles beyond it show no
    /// tab.
    /// </summary>
    public class TitledViewPagerAdapter : ViewPagerAdapter
    {
        private readonly string[] _titles;

        public TitledViewPagerAdapter(FragmentManager fm, Fragment[] fragments, string[] titles) :
                base(fm, fragments)
        {
            _titles = titles;
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(position < _titles.Length ? _titles[position] : "");
        }
    }

    /// <summary>Quick test tabs: Setting, Detail View, Signal View.</summary>
    public class ViewPagerAdapterQuickTest : TitledViewPagerAdapter
    {
        public ViewPagerAdapterQuickTest(FragmentManager fm, Fragment[] fragments, string[] titles) : base(fm, fragments, titles) { }
    }

    /// <summary>Sequencer test tabs: Table View, Signal View.</summary>
    public class ViewPagerAdapterSequencerTest : TitledViewPagerAdapter
    {
        public ViewPagerAdapterSequencerTest(FragmentManager fm, Fragment[] fragments, string[] titles) : base(fm, fragments, titles) { }
    }

    /// <summary>CB test tabs: Test Object, Time Test, Contact Resistance, Min Voltage, Signal View.</summary>
    public class ViewPagerAdapterCBTest : TitledViewPagerAdapter
    {
        public ViewPagerAdapterCBTest(FragmentManager fm, Fragment[] fragments, string[] titles) : base(fm, fragments, titles) { }
    }

    /// <summary>CT test tabs: Test Object (the only page built).</summary>
    public class ViewPagerAdapterCTTest : TitledViewPagerAdapter
    {
        public ViewPagerAdapterCTTest(FragmentManager fm, Fragment[] fragments, string[] titles) : base(fm, fragments, titles) { }
    }
}
