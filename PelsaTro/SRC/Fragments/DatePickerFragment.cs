using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace PelsaTro.SRC.Fragments
{
    /// <summary>
    /// A date dialog that opens on today's date and hands the picked date to the callback given to
    /// NewInstance. Cancelling calls nothing.
    /// </summary>
    public class DatePickerFragment : Android.Support.V4.App.DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public const string TAG = "X:DATEPICKERFRAGMENT";

        private Action<DateTime> _dateSelectedHandler = delegate { };

        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected)
        {
            DatePickerFragment frag = new DatePickerFragment();
            frag._dateSelectedHandler = onDateSelected;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // DatePickerDialog counts months from 0, DateTime from 1.
            DateTime currently = DateTime.Now;
            return new DatePickerDialog(Activity, this, currently.Year, currently.Month - 1, currently.Day);
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            _dateSelectedHandler(new DateTime(year, month + 1, dayOfMonth));
        }
    }
}
