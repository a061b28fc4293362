using System;
using System.Data;
using System.Collections.Generic;
using WebServiceLogic.TrakkerServer;
using DataControl.Settings.Config;

namespace WebServiceLogic
{
    public class CommSettings
    {
        /// <summary>
        /// Asks the server for the settings registered for this handheld and location. When a row
        /// comes back they are written into the first Config row (a new one when none exists) and
        /// true is returned; with no row, or when the call fails, nothing is saved.
        /// </summary>
        public static Boolean ValidateAndLoadCommSettings(string p_strHHCode, string p_strLocationName, string p_strURL, long p_lngPort)
        {
            try
            {
                BusinessLogicWS bl = new BusinessLogicWS();
                bl.Url = p_strURL + ":" + p_lngPort + "/BusinessLogicWS.asmx";
                bl.Timeout = 20000;

                DataSet ds = bl.getDS("<dataCall>" +
                    "<Call>ValidateCommSettings</Call>" +
                    "<HHCode>" + p_strHHCode + "</HHCode>" +
                    "<LocationName>" + p_strLocationName + "</LocationName>" +
                    "</dataCall>");

                if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                    return false;

                DataRow dr = ds.Tables[0].Rows[0];

                Data data;
                IList<Data> list = Manager.GetDatas();
                if (list.Count < 1)
                    data = new Data();
                else
                    data = list[0];

                data.HHCode = p_strHHCode;
                data.LocationName = p_strLocationName;
                data.URLMain = p_strURL;
                data.BLWSPort = p_lngPort;
                data.CompanyGUID = dr["CompanyGUID"].ToString();
                data.CompanyCode = dr["CompanyCode"].ToString();
                data.LocationCode = dr["LocationCode"].ToString();
                data.TimeZoneDifference = int.Parse(dr["TimeZoneDifference"].ToString());

                Manager.SaveData(data);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }
}
