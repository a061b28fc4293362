/*
 * Lists per-rep sales totals for the range in the StartDate and EndDate extras. It sends the same
 * ReportSalesRepTotalsBetween request as the chart screen through BusinessLogic.getDS, fills
 * parallel arrays of rep names and currency-formatted subtotals, binds them to the ListView
 * through ListItem2FiedAdapter and shows their sum in the header.
 */
using System;
using System.Data;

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
    [Activity(Label = "ReportActivity", Theme="@style/Theme.StandardWhite")]
    public class ReportSalesRepTotalsBetweenActivity : Activity
    {
        /// <summary>
        /// Kept as a field so the adapter stays reachable for as long as the screen lives.
        /// </summary>
        protected ListItem2FiedAdapter c_adpt;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Report);

            try
            {
                string StartDate = Intent.GetStringExtra("StartDate");
                string EndDate = Intent.GetStringExtra("EndDate");

                BusinessLogicCustom.BusinessLogic TBL = new BusinessLogicCustom.BusinessLogic();
                string strXML = "<dataCall><Call>ReportSalesRepTotalsBetween</Call><StartDate>" + StartDate + "</StartDate><EndDate>" + EndDate + "</EndDate></dataCall>";
                DataSet oDS = TBL.getDS(strXML);

                // Both arrays are sized to the row count, which the adapter needs for its parallel
                // indexing.
                string[] field = new string[oDS.Tables[0].Rows.Count];
                string[] field2 = new string[oDS.Tables[0].Rows.Count];
                Decimal TotalSale = new decimal(0);
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {

                    field[i] = oDS.Tables[0].Rows[i]["InvoiceRep"].ToString();
                    

                    // SubTotal is cast, not parsed as on the chart screen; a cell that is not a
                    // boxed decimal, such as DBNull, throws here, its amount entry stays null and
                    // the total leaves it out.
                    try
                    {
                        decimal temp_sales = (decimal)oDS.Tables[0].Rows[i]["SubTotal"];
                        TotalSale = TotalSale + (decimal)oDS.Tables[0].Rows[i]["SubTotal"];
                        field2[i] = String.Format("{0:C}", temp_sales);
                    }
                    catch
                    {

                    }
                }


                ListView oListView = FindViewById<ListView>(Resource.Id.report_lv);
                c_adpt = new ListItem2FiedAdapter(this, field, field2);
                //Bind to the data
                oListView.Adapter = c_adpt;

                TextView txtHeader = FindViewById<TextView>(Resource.Id.report_Header);
                // Any error before this point skips the header and list and shows a message
                // instead.
                txtHeader.Text = "Total Sales " + StartDate + " - " + EndDate + String.Format(" {0:C}", TotalSale);

            }
            catch (Exception ex)
            {
                Toast.MakeText(this, "Report failed: " + ex.Message, ToastLength.Long).Show();
            }
        }


    }
}     
