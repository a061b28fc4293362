/*
 * Draws a bar chart of per-rep sales for the range given in the StartDate and EndDate extras. It
 * sends an XML request naming ReportSalesRepTotalsBetween to BusinessLogic.getDS, turns each row
 * of the first returned table into one bar and sums SubTotal for the header. The chart is layered
 * over the Chart layout, and any failure along the way ends in a message instead of a chart.
 */
using System;
using DataControl.Settings;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using System.Data;

namespace TrakkerAndroid
{
    [Activity(Label = "ChartActivity", Theme="@style/Theme.StandardWhite")]
    public class ReportChartActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Chart);

            try
            {
                string StartDate = Intent.GetStringExtra("StartDate");
                string EndDate = Intent.GetStringExtra("EndDate");

                BusinessLogicCustom.BusinessLogic TBL = new BusinessLogicCustom.BusinessLogic();
                // The dates go in as plain text, in the month/day/year form ReportQueryActivity
                // puts in the extras.
                string strXML = "<dataCall><Call>ReportSalesRepTotalsBetween</Call><StartDate>" + StartDate + "</StartDate><EndDate>" + EndDate + "</EndDate></dataCall>";
                DataSet oDS = TBL.getDS(strXML);
                Decimal TotalSale = new decimal(0);

                BarChart.BarModel[] Bars = new BarChart.BarModel[oDS.Tables[0].Rows.Count];
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    // SubTotal is parsed from its string form, so a null or non-numeric cell sends
                    // the whole report to the catch. For example 1234.56 gives a bar of height
                    // 1234.56 captioned 1235; Round takes midpoints to even, so 2.5 shows as 2.
                    decimal temp_sales = decimal.Parse(oDS.Tables[0].Rows[i]["SubTotal"].ToString());
                    TotalSale = TotalSale + temp_sales;
                    Bars[i] = new BarChart.BarModel { 
                        Value = (float)temp_sales, 
                        Legend = oDS.Tables[0].Rows[i]["InvoiceRep"].ToString(), 
                        ValueCaptionHidden = false, 
                        ValueCaption = decimal.Round(temp_sales, 0).ToString() 
                    };
                }

                BarChart.BarChartView barChartView = new BarChart.BarChartView(this)
                {
                    ItemsSource = Bars
                };

                // use this to make it start at 0.
                barChartView.MinimumValue = 0.0f;  

                barChartView.LegendColor = Android.Graphics.Color.Blue;
                // AddContentView adds the chart on top of the Chart layout instead of replacing
                // it, so chart_txtHeader can still be found below.
                this.AddContentView(barChartView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.FillParent));

                TextView txtHeader = FindViewById<TextView>(Resource.Id.chart_txtHeader);
                // {0:C} formats the summed total with the device culture's currency format.
                txtHeader.Text = "Total Sales " + StartDate + " - " + EndDate + string.Format(" {0:C}", TotalSale);
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, "Report failed: " + ex.Message, ToastLength.Long).Show();
            }
        }

    }
}
