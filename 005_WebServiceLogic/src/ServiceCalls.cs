using System;
using System.Data;
using System.Collections.Generic;
using WebServiceLogic.TrakkerServer;
using DataControl;
using WebServiceLogic.SynchronizeWS;
using DataControl.Settings.Config;

namespace WebServiceLogic
{
    public class ServiceCalls
    {
        /// <summary>
        /// c_strURL is the base address every call uses; these two are the addresses
        /// useAlternateURL alternates between.
        /// </summary>
        private static string c_strURLPrimary = "";
        private static string c_strURLSecondary = "";
        private static string c_strURL = "";
        private static string c_strBLWSName = "BusinessLogicWS.asmx";
        /// <summary>
        /// getDS leaves the port out of the URL when it is 80 or negative; the other calls always
        /// include it.
        /// </summary>
        private static long c_lngBLWSPort = 80;
        private static string c_strSyncWSName = "Synchronize.asmx";
        private static long c_lngSyncWSPort = 80;
        /// <summary>
        /// Loaded on first use by each method that builds a request, and kept for the rest of the
        /// process.
        /// </summary>
        private static Data c_Setting;
        private string c_strMyName = "Alex";

        /// <summary>
        /// If reading settings throws, fields assigned before the failure keep their new values and
        /// the rest keep the initializers above.
        /// </summary>
        static ServiceCalls()
        {

            try
            {
                Data data;
                IList<Data> list = Manager.GetDatas();
                if (list.Count < 1)
                    data = new Data();
                else
                    data = list[0];

                c_strURL = data.URLMain;
                c_strURLPrimary = c_strURL;
                c_strURLSecondary = data.URLSecondary;
                c_strBLWSName = data.BLWSName;
                c_lngBLWSPort = data.BLWSPort;
                c_strSyncWSName = data.SyncWSName;
                c_lngSyncWSPort = data.SyncWSPort;
            }
            catch (Exception e)
            {
            }

        }

        public static void useAlternateURL()
        {

            if (c_strURL.StartsWith(c_strURLPrimary) || c_strURL.StartsWith("http://" + c_strURLPrimary))
                c_strURL = c_strURLSecondary;
            else
                c_strURL = c_strURLPrimary;
        }
        protected static void SyncNowBase(string p_strVersionNumber)
        {
            Synchronize.SyncNow(p_strVersionNumber);
        }
        /// <summary>
        /// Parses the caller's XML, adds UserName and Password elements from GlobalVariables, and
        /// returns the DataSet the service produces; parse and network errors propagate.
        /// </summary>
        public static DataSet getDS(string p_strXML)
        {
            DataSet r_ds = null;

            try
            {
                BusinessLogicWS bl = new BusinessLogicWS();

                if (c_lngBLWSPort == 80 || c_lngBLWSPort < 0)
                {
                    bl.Url = c_strURL + "/" + c_strBLWSName;

                }
                else
                {
                    bl.Url = c_strURL + ":" + c_lngBLWSPort + "/" + c_strBLWSName;
                }
                bl.Timeout = 20000;

                System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                xdoc.LoadXml(p_strXML);

                if (c_Setting == null)
                {
                    IList<Data> l = Manager.GetDatas();
                    if (l.Count < 1)
                        c_Setting = new Data();
                    else
                        c_Setting = l[0];
                }
                System.Xml.XmlElement e = xdoc.CreateElement("UserName");
                e.InnerText = GlobalVariables.UserName;
                // The credentials are appended to xdoc.FirstChild, so the input must start with
                // its root element; a leading XML declaration or comment would be that node and
                // the append would fail.
                xdoc.FirstChild.AppendChild(e);
                System.Xml.XmlElement p = xdoc.CreateElement("Password");
                p.InnerText = GlobalVariables.Password;
                xdoc.FirstChild.AppendChild(p);

                r_ds = bl.getDS(xdoc.OuterXml);
            }
            catch
            {
                // A failed call reaches the caller, which retries it once on the alternate URL.
                throw;
            }

            return r_ds;
        }


        /// <summary>
        /// Requests sync data for a time window, capped at 2000 rows, and returns the service's
        /// reply string. Values are concatenated without escaping, so they must not contain
        /// characters such as &lt; or &amp;.
        /// </summary>
        public static string getSyncData(string StartDateTime, string EndDateTime, string Version)
        {

            if (c_Setting == null)
            {
                IList<Data> l = Manager.GetDatas();
                if (l.Count < 1)
                    c_Setting = new Data();
                else
                    c_Setting = l[0];
            }

            string strRequestXML = "<SyncFiles>" +
                "<LocationName>" + c_Setting.LocationName + "</LocationName>" +
                    "<CompanyGUID>" + c_Setting.CompanyCode + "</CompanyGUID>" +
                    "<CompanyCode>" + c_Setting.CompanyGUID + "</CompanyCode>" +
                    "<LocationCode>" + c_Setting.LocationCode + "</LocationCode>" +
                "<ReturnMaxRows>2000</ReturnMaxRows>" +
                        "<StartTime>" + StartDateTime + "</StartTime>" +
                        "<EndTime>" + EndDateTime + "</EndTime>" +
                        "<Version>" + Version + "</Version>" + "<Company></Company>" +
                        "</SyncFiles>";

            SynchronizeWS.Synchronize ws = new SynchronizeWS.Synchronize();

            if (!c_strURL.ToUpper().StartsWith("HTTP://"))
                c_strURL = "http://" + c_strURL;
            ws.Url = c_strURL + ":" + c_lngSyncWSPort + "/" + c_strSyncWSName;
            ws.Timeout = 20000;
            return ws.getXML(strRequestXML);

        }

        /// <summary>
        /// Sends the caller's XML fragment inside a NewDataSet element, after the location and
        /// company elements and before an empty Company element. p_strXML must be a sequence of
        /// elements, not a full document with its own declaration.
        /// </summary>
        public static string sendSyncData(string p_strXML)
        {

            if (c_Setting == null)
            {
                IList<Data> l = Manager.GetDatas();
                if (l.Count < 1)
                    c_Setting = new Data();
                else
                    c_Setting = l[0];
            }

            string strXML = "<NewDataSet>"
                +
                "<LocationName>" + c_Setting.LocationName + "</LocationName>" +
                "<CompanyGUID>" + c_Setting.CompanyCode + "</CompanyGUID>" +
                "<CompanyCode>" + c_Setting.CompanyGUID + "</CompanyCode>" +
                "<LocationCode>" + c_Setting.LocationCode + "</LocationCode>"
                + p_strXML + @"<Company></Company></NewDataSet>";
            SynchronizeWS.Synchronize ws = new SynchronizeWS.Synchronize();

            if (!c_strURL.ToUpper().StartsWith("HTTP://"))
                c_strURL = "http://" + c_strURL;
            ws.Url = c_strURL + ":" + c_lngSyncWSPort + "/" + c_strSyncWSName;
            ws.Timeout = 20000;
            return ws.sendXML(strXML);

        }

        /// <summary>
        /// Reports end of day; returns true once PostEODTime returns and false on any exception,
        /// including a failure while loading settings.
        /// </summary>
        public static Boolean sendEOD()
        {
            try
            {
                if (c_Setting == null)
                {
                    IList<Data> l = Manager.GetDatas();
                    if (l.Count < 1)
                        c_Setting = new Data();
                    else
                        c_Setting = l[0];
                }

                string strXML = "<SyncFiles>" +
                "<LocationName>" + c_Setting.LocationName + "</LocationName>" +
                    "<CompanyGUID>" + c_Setting.CompanyCode + "</CompanyGUID>" +
                    "<CompanyCode>" + c_Setting.CompanyGUID + "</CompanyCode>" +
                    "<LocationCode>" + c_Setting.LocationCode + "</LocationCode>" +
                        "<EODTime>" + DateTime.Now + "</EODTime>" +
                        "<Company></Company>" +
                        "</SyncFiles>";

                SynchronizeWS.Synchronize ws = new SynchronizeWS.Synchronize();

                if (!c_strURL.ToUpper().StartsWith("HTTP://"))
                    c_strURL = "http://" + c_strURL;
                ws.Url = c_strURL + ":" + c_lngSyncWSPort + "/" + c_strSyncWSName;
                ws.Timeout = 20000;

                ws.PostEODTime(strXML);
                return true;
            }
            catch (Exception E)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends an update through the business-logic service and returns its result string; errors
        /// propagate.
        /// </summary>
        public static string UpdateDS(string p_strFormName, string p_strParentGUIDs, string p_strXML, ref DataSet p_ds)
        {
            BusinessLogicWS bl = new BusinessLogicWS();
            // Unlike getDS, the port is always included and no scheme is added, so c_strURL is
            // used exactly as it stands.
            bl.Url = c_strURL + ":" + c_lngBLWSPort + "/" + c_strBLWSName;
            bl.Timeout = 20000;

            if (c_Setting == null)
            {
                IList<Data> l = Manager.GetDatas();
                if (l.Count < 1)
                    c_Setting = new Data();
                else
                    c_Setting = l[0];
            }
            // p_ds is passed by ref, so the proxy call may replace the caller's DataSet; the last
            // argument is always an empty string.
            return bl.updateDS(p_strFormName, p_strParentGUIDs, p_strXML, ref p_ds, GlobalVariables.UserName, "");
        }

        /// <summary>
        /// Posts the last get window, built like the getSyncData request but without ReturnMaxRows;
        /// returns false if the post throws.
        /// </summary>
        public static Boolean PostLastGetTime(string StartDateTime, string EndDateTime, string Version)
        {
            // Settings are loaded outside the try, so a failure here propagates instead of
            // returning false.
            if (c_Setting == null)
            {
                IList<Data> l = Manager.GetDatas();
                if (l.Count < 1)
                    c_Setting = new Data();
                else
                    c_Setting = l[0];
            }

            try
            {
                string strRequestXML = "<SyncFiles>" +
                    "<LocationName>" + c_Setting.LocationName + "</LocationName>" +
                    "<CompanyGUID>" + c_Setting.CompanyCode + "</CompanyGUID>" +
                    "<CompanyCode>" + c_Setting.CompanyGUID + "</CompanyCode>" +
                    "<LocationCode>" + c_Setting.LocationCode + "</LocationCode>" +
                        "<StartTime>" + StartDateTime + "</StartTime>" +
                        "<EndTime>" + EndDateTime + "</EndTime>" +
                        "<Version>" + Version + "</Version>" + "<Company></Company>" +
                        "</SyncFiles>";

                SynchronizeWS.Synchronize ws = new SynchronizeWS.Synchronize();

                // No scheme is added here, so the address depends on whether an earlier sync call
                // already prefixed c_strURL.
                ws.Url = c_strURL + ":" + c_lngSyncWSPort + "/" + c_strSyncWSName;
                ws.Timeout = 20000;

                ws.PostLastGetTime(strRequestXML);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Posts the last send window with the same request shape and result rules as
        /// PostLastGetTime.
        /// </summary>
        public static Boolean PostLastSendTime(string StartDateTime, string EndDateTime, string Version)
        {
            if (c_Setting == null)
            {
                IList<Data> l = Manager.GetDatas();
                if (l.Count < 1)
                    c_Setting = new Data();
                else
                    c_Setting = l[0];
            }

            try
            {
                string strRequestXML = "<SyncFiles>" +
                "<LocationName>" + c_Setting.LocationName + "</LocationName>" +
                    "<CompanyGUID>" + c_Setting.CompanyCode + "</CompanyGUID>" +
                    "<CompanyCode>" + c_Setting.CompanyGUID + "</CompanyCode>" +
                    "<LocationCode>" + c_Setting.LocationCode + "</LocationCode>" +
                        "<StartTime>" + StartDateTime + "</StartTime>" +
                        "<EndTime>" + EndDateTime + "</EndTime>" +
                        "<Version>" + Version + "</Version>" + "<Company></Company>" +
                        "</SyncFiles>";

                SynchronizeWS.Synchronize ws = new SynchronizeWS.Synchronize();

                ws.Url = c_strURL + ":" + c_lngSyncWSPort + "/" + c_strSyncWSName;
                ws.Timeout = 20000;

                System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                // Parsing the request first means malformed XML, such as a Version containing "<",
                // returns false before anything is sent.
                xdoc.LoadXml(strRequestXML);

                ws.PostLastSendTime(strRequestXML);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }
}
