using System.Collections.Generic;
using System.Data;

namespace DataControl.Settings.Config
{
    public static class Manager
    {
        static Manager()
        {
        }

        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            string[] dtFields = new string[] { strField };
            string[] dtValue = new string[] { strValue };

            return GetDS(dtFields, dtValue, strOrderBy);
        }
        /// <summary>
        /// An empty array or an empty first field returns every row, and the order is ignored in
        /// that case.
        /// </summary>
        public static DataSet GetDS(string[] strField, string[] strValue, string strOrderBy)
        {
            IList<Data> dt = null;

            // An empty strField array lists all rows; a null array throws.
            if (strField.Length < 1 || strField[0] == "")
            {
                dt = GetDatas();
            }
            else
            {
                dt = GetDatas(strField, strValue, strOrderBy);
            }

            // Data.DS builds a fresh DataSet on each call, so the returned sets are never shared.
            DataSet retDS = Data.DS;

            for (int q = 0; q < dt.Count; q++)
            {
                DataRow dr = retDS.Tables[0].NewRow();

                // Audit fields, Inactive, Notes and HHCode are not copied, so those columns stay
                // DBNull in config listings.
                dr["id"] = dt[q].id;
                dr["GUIDs"] = dt[q].GUIDs;
                dr["UserName"] = dt[q].UserName;
                dr["Password"] = dt[q].Password;
                dr["LocationName"] = dt[q].LocationName;
                // The property CompanyGUID fills the column "CompanyGUIDs".
                dr["CompanyGUIDs"] = dt[q].CompanyGUID;
                dr["CompanyCode"] = dt[q].CompanyCode;
                dr["LocationCode"] = dt[q].LocationCode;
                dr["URLMain"] = dt[q].URLMain;
                dr["URLSecondary"] = dt[q].URLSecondary;
                dr["BLWSName"] = dt[q].BLWSName;
                dr["BLWSPort"] = dt[q].BLWSPort;
                dr["SyncWSName"] = dt[q].SyncWSName;
                dr["SyncWSPort"] = dt[q].SyncWSPort;
                dr["LastPush"] = dt[q].LastPush;
                dr["LastPull"] = dt[q].LastPull;
                dr["TimeZoneDifference"] = dt[q].TimeZoneDifference;
                
                retDS.Tables[0].Rows.Add(dr);
            }

            return retDS;
        }
        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }




        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas()
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatas());
        }
        public static int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }
        public static int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }
    }
}
