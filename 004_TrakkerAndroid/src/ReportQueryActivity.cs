/*
 * Lets the user choose a start and end date and opens either the list report or the chart for that
 * range. Both handlers read the same two DatePickers and pass the dates as month/day/year strings
 * in StartDate and EndDate extras, which the report screens place unchanged into their server
 * requests.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using DataControl.Settings;


namespace TrakkerAndroid
{
    [Activity(Label = "ReportQueryActivity", Theme="@style/Theme.StandardWhite")]
    public class ReportQueryActivity : Activity
    {

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.ReportQuery);

            Button btnReport = (Button)FindViewById(Resource.Id.reporQuery_ReportQuery_btnReport);
            btnReport.Click += HandleClickbtnReport;

            Button btnChart = (Button)FindViewById(Resource.Id.reporQuery_ReportQuery_btnChart);
            btnChart.Click += HandleClickbtnChart;

        }

        /// <summary>
        /// Starts the list report, ReportSalesRepTotalsBetweenActivity, for the chosen range.
        /// </summary>
        private void HandleClickbtnReport(object sender, EventArgs e)
        {
            Intent intent; //Structure that encapsulates the idea of a “Intent” to do something.
            intent = new Intent(this, typeof(ReportSalesRepTotalsBetweenActivity));
            // Get the values of the picker...

            DatePicker d1 = FindViewById<DatePicker>(Resource.Id.reportquery_datStart);
            DatePicker d2 = FindViewById<DatePicker>(Resource.Id.reportquery_datEnd);
            // DatePicker.Month counts from zero, hence the +1: Month 2, DayOfMonth 5, Year Y gives
            // "3/5/Y". No check keeps the end date after the start date.
            intent.PutExtra("StartDate", "" + (d1.Month + 1) + "/" + d1.DayOfMonth + "/" + d1.Year);
            intent.PutExtra("EndDate", "" + (d2.Month + 1) + "/" + d2.DayOfMonth + "/" + d2.Year);

            StartActivity(intent);
        }

        /// <summary>
        /// Same date handling as the report button, but the chart screen is opened.
        /// </summary>
        private void HandleClickbtnChart(object sender, EventArgs e)
        {
            Intent intent; //Structure that encapsulates the idea of a “Intent” to do something.
            intent = new Intent(this, typeof(ReportChartActivity));
            // Get the values of the picker...

            DatePicker d1 = FindViewById<DatePicker>(Resource.Id.reportquery_datStart);
            DatePicker d2 = FindViewById<DatePicker>(Resource.Id.reportquery_datEnd);
            intent.PutExtra("StartDate", "" + (d1.Month + 1) + "/" + d1.DayOfMonth + "/" + d1.Year);
            intent.PutExtra("EndDate", "" + (d2.Month + 1) + "/" + d2.DayOfMonth + "/" + d2.Year);

            StartActivity(intent);
        }


    }
}
