/*
 * Builds a screen from form definitions looked up by the FormName extra through
 * BusinessLogic.retrieveDatabaseDS. With no FormGrid row it shows the Name of one record chosen by
 * the Dataid extra; otherwise it shows each row of the grid's table as a button plus text cells. A
 * button click starts a new TabGridActivity for the form named in CallsForm, carrying the row's
 * id, so forms chain from list to detail. c_strCallsForm and c_intID are set in OnCreate and read
 * by the click handler and the single-record lookup.
 */
using System;
using System.Data;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;


namespace TrakkerAndroid
{
    [Activity(Label="TabGridActivity", Theme="@style/Theme.StandardWhite")]
    public class TabGridActivity : Activity
    {
        String c_strFormName = "";
        String c_strCallsForm = "";
        /// <summary>
        /// Stays -1 when no usable Dataid arrives.
        /// </summary>
        int c_intID = -1;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TabGrid);

            c_strFormName = Intent.GetStringExtra("FormName");
            // The main menu sends no Dataid, so int.Parse gets null, throws, and the catch leaves
            // c_intID at -1.
            try
            {
                c_intID = int.Parse(Intent.GetStringExtra("Dataid"));
            }
            catch
            {
 
            }

            this.Title = c_strFormName;

            DataSet oForm = BusinessLogicCustom.BusinessLogic.retrieveDatabaseDS("Form", "Form", c_strFormName);
            DataSet oFormGrid = BusinessLogicCustom.BusinessLogic.retrieveDatabaseDS("FormGrid", "Form", c_strFormName);

            // Only the first FormGrid row is used, both for CallsForm and for the grid's table
            // name.
            if (oFormGrid.Tables[0].Rows.Count > 0)
            {
                c_strCallsForm = oFormGrid.Tables[0].Rows[0]["CallsForm"].ToString();
            }

            ScrollView sv = new ScrollView(this);
            // The ScrollView is layered over the TabGrid layout; both branches put their content
            // inside it.
            AddContentView(sv, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.FillParent));

            if (oFormGrid.Tables[0].Rows.Count < 1)
            {
                // single item. 
                TextView txtNameLabel = new TextView(this);
                try
                {
                    // Any failure here, such as no Form row or no record with that id, leaves the
                    // label empty but it is still added.
                    DataSet oTable = BusinessLogicCustom.BusinessLogic.retrieveDatabaseDS(oForm.Tables[0].Rows[0]["tableName"].ToString(), "id", c_intID.ToString());
                    txtNameLabel.TextSize = 22;
                    txtNameLabel.Text = oTable.Tables[0].Rows[0]["Name"].ToString();
                }
                catch
                {
                }

                sv.AddView(txtNameLabel);
                return;
            }


            // header row...
            // grid row...
            TableLayout tlGrid = new TableLayout(this);
            // oData supplies the grid rows and oFields, in row order, the columns shown for each.
            DataSet oData = BusinessLogicCustom.BusinessLogic.retrieveDatabaseDS(oFormGrid.Tables[0].Rows[0]["tableName"].ToString());
            DataSet oFields = BusinessLogicCustom.BusinessLogic.retrieveDatabaseDS("FormGridSettings", "Form", c_strFormName);
            string strTemp = "";
            // With no FormGridSettings rows there is no field to show, so no grid row is added.
            for (int i = 0; i < oData.Tables[0].Rows.Count && oFields.Tables[0].Rows.Count > 0; i++)
            {
                TableRow tr = new TableRow(this);

                Button btnTemp = new Button(this);
                // The first settings field becomes the row's button caption and the rest, from j =
                // 1, become small text cells; fields Name, City, Phone give a Name button and two
                // cells.
                strTemp = oFields.Tables[0].Rows[0]["FieldName"].ToString();
                btnTemp.Text = oData.Tables[0].Rows[i][strTemp].ToString();
                // The record id is stored as the button's view Id so the click handler can read it
                // back; an id that is not an integer makes int.Parse throw.
                btnTemp.Id = int.Parse(oData.Tables[0].Rows[i]["id"].ToString());
                btnTemp.Click += HandleGridBtnClick;
                tr.AddView(btnTemp);

                for (int j = 1; j < oFields.Tables[0].Rows.Count; j++)
                {
                    TextView txtTemp = new TextView(this);
                    txtTemp.TextSize = 12;
                    strTemp = oFields.Tables[0].Rows[j]["FieldName"].ToString();
                    txtTemp.Text = oData.Tables[0].Rows[i][strTemp].ToString();
                    tr.AddView(txtTemp);
                }
                tlGrid.AddView(tr);
            }
            sv.AddView(tlGrid);
        }

        /// <summary>
        /// The id travels as a string in the Dataid extra and the new instance parses it back in
        /// OnCreate.
        /// </summary>
        private void HandleGridBtnClick(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            string strTemp = btn.Id.ToString();

            Intent intent; 
            intent = new Intent(this, typeof(TabGridActivity));
            intent.PutExtra("FormName", c_strCallsForm);
            intent.PutExtra("Dataid", strTemp);
            StartActivity(intent);
        }

    }
}
