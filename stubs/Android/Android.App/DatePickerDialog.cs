// Stand-in for Android.App.DatePickerDialog and Android.Widget.DatePicker of Mono.Android: a dialog with
// a date picker and "Cancel" / "OK" buttons; "OK" hands the picker's date to the listener (months
// counted from 0, as Android does). The picker is an edit field holding the date as yyyy-MM-dd, so the
// host types a date into it.
using System;
using System.Globalization;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.App
{
    [Register("android/app/DatePickerDialog", DoNotGenerateAcw = true)]
    public class DatePickerDialog : Dialog
    {
        private readonly IOnDateSetListener listener;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            var cancel = new Button(context) { Text = "Cancel" };
            var ok = new Button(context) { Text = "OK" };
            cancel.Click += (s, e) => Cancel();
            ok.Click += (s, e) =>
            {
                listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
                Dismiss();
            };
            var content = new LinearLayout(context) { Orientation = Orientation.Vertical };
            content.AddView(DatePicker);
            content.AddView(cancel);
            content.AddView(ok);
            SetContentView(content);
        }

        public DatePicker DatePicker { get; }

        [Register("android/app/DatePickerDialog$OnDateSetListener", DoNotGenerateAcw = true)]
        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }
}

namespace Android.Widget
{
    [Register("android/widget/DatePicker", DoNotGenerateAcw = true)]
    public class DatePicker : EditText
    {
        public DatePicker(Context context) : base(context) { }

        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        private DateTime Date => DateTime.ParseExact(Text.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);

        public int Year => Date.Year;

        /// <summary>The month, from 0 (January).</summary>
        public int Month => Date.Month - 1;

        public int DayOfMonth => Date.Day;

        public void UpdateDate(int year, int month, int dayOfMonth)
            => Text = new DateTime(year, month + 1, dayOfMonth).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
}
