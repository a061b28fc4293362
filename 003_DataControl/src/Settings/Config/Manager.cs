/*
 * Static facade over the settings Repository. The single-field GetDS wraps its arguments into
 * one-element arrays and calls the multi-field search. That search copies the results into rows of
 * a fresh Data.DS table. An empty first field, or no fields at all, returns every record.
 */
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
            // Wrapping into arrays lets one method serve both forms, and GetDS() with "" falls
            // into the return-all branch below.
            string[] strFields = new string[] { strField };
            string[] strValues = new string[] { strValue };

            return GetDS(strFields, strValues, strOrderBy);
        }
        public static DataSet GetDS(string[] strField, string[] strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

            // Only the first field is tested, so {"", "x"} still returns every record.
            if (strField.Length < 1 || strField[0] == "")
            {
                datarets = GetDatas();
            }
            else
            {
                datarets = GetDatas(strField, strValue, strOrderBy);
            }

            DataSet retDS = Data.DS;

            for (int q = 0; q < datarets.Count; q++)
            {
                DataRow dr = retDS.Tables[0].NewRow();

                // Rows are filled by name. Lookups ignore case when there is no exact match, so
                // "id" reaches the "ID" column.
                dr["id"] = datarets[q].id;
                dr["GUIDs"] = datarets[q].GUIDs;
                dr["UserName"] = datarets[q].UserName;
                dr["Password"] = datarets[q].Password;
                dr["LocationName"] = datarets[q].LocationName;
                // The property CompanyGUID goes into the column named CompanyGUIDs.
                dr["CompanyGUIDs"] = datarets[q].CompanyGUID;
                dr["CompanyCode"] = datarets[q].CompanyCode;
                dr["LocationCode"] = datarets[q].LocationCode;
                dr["URLMain"] = datarets[q].URLMain;
                dr["URLSecondary"] = datarets[q].URLSecondary;
                dr["BLWSName"] = datarets[q].BLWSName;
                dr["BLWSPort"] = datarets[q].BLWSPort;
                dr["SyncWSName"] = datarets[q].SyncWSName;
                dr["SyncWSPort"] = datarets[q].SyncWSPort;
                dr["LastPush"] = datarets[q].LastPush;
                dr["LastPull"] = datarets[q].LastPull;
                dr["TimeZoneDifference"] = datarets[q].TimeZoneDifference;
                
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
            // Copying into a List runs the query at once.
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
