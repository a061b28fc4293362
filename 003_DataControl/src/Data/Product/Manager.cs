/*
 * Imports product rows from XML into the product SQLite repository, and offers lookup, save and
 * delete. save finds the record by its GUIDs text and skips the write during sync when
 * CommonFunctions.CompareSyncDates returns false. Otherwise it copies the shared entity fields and
 * the product fields (code, description, prices, breakdown link and quantity, group and packaging
 * links, and flags), each in its own try block, then saves through Repository.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using DataControl.Contracts;

namespace DataControl.Data.Product
{
    public static class Manager
    {
        static Manager()
        {
        }

        /// <summary>
        /// Upserts one XML row, matched by the GUIDs element. A missing GUIDs element throws before
        /// anything is saved.
        /// </summary>
        public static Data save(System.Xml.XmlNode xmlNodeRow, bool blnSync)
        {
            IList<Data> datarets = Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
            Data dataret = null;

            // With several GUIDs matches only the first is updated. With none, a new Data with
            // default values is filled and saved.
            if (datarets == null || datarets.Count == 0)
            {
                dataret = new Data();
            }
            else
            {
                dataret = datarets[0];
            }

            // Returns the record unchanged and unsaved when the sync date check returns false.
            if (blnSync) if (!CommonFunctions.CompareSyncDates(dataret, xmlNodeRow)) return dataret;

            dataret.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // A missing element makes the indexer return null and the InnerText call throw. The
            // empty catch then leaves that field as it was and moves on to the next.
            try
            {
                // Dates are read by DateTime.Parse with the current culture, while the two prices
                // below are read with invariant culture.
                dataret.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            }
            catch { }
            try
            {
                dataret.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }
            catch { }
            try { dataret.CreateMachine = xmlNodeRow["CreateMachine"].InnerText; }
            catch { }
            try
            {
                dataret.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            }
            catch { }
            try
            {
                dataret.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }
            catch { }
            try
            {
                dataret.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }
            catch { }
            try { dataret.Inactive = Int32.Parse(xmlNodeRow["Inactive"].InnerText); }
            catch { }
            try
            {
                dataret.Code = xmlNodeRow["Code"].InnerText;
            }
            catch { }
            try
            {
                dataret.Description = xmlNodeRow["Description"].InnerText;
            }
            catch { }
            try
            {
                // Invariant culture makes the dot the decimal separator on every machine: "12.50"
                // gives 12.50m.
                dataret.Price = decimal.Parse(xmlNodeRow["Price"].InnerText, CultureInfo.InvariantCulture);
            }
            catch { }
            try
            {
                // Integer flags and counts need integer text. "1" gives 1, but "true" or "1.0"
                // fails to parse and the field keeps its previous value.
                dataret.AllowBreakDown = Int32.Parse(xmlNodeRow["AllowBreakDown"].InnerText);
            }
            catch { }
            try
            {
                // Stored as raw text; no check is made that it matches another product's GUIDs.
                dataret.tblProductGUIDsBreakDown = xmlNodeRow["tblProductGUIDsBreakDown"].InnerText;
            }
            catch { }
            try
            {
                dataret.BreakdownQty = Int32.Parse(xmlNodeRow["BreakdownQty"].InnerText);
            }
            catch { }
            try
            {
                dataret.tblProductGroupGUIDs = xmlNodeRow["tblProductGroupGUIDs"].InnerText;
            }
            catch { }
            try
            {
                dataret.tblPackagingGUIDs = xmlNodeRow["tblPackagingGUIDs"].InnerText;
            }
            catch { }
            try
            {
                dataret.Labor = Int32.Parse(xmlNodeRow["Labor"].InnerText);
            }
            catch { }
            try
            {
                dataret.CheckOnly = Int32.Parse(xmlNodeRow["CheckOnly"].InnerText);
            }
            catch { }
            try
            {
                dataret.CheckSpecifications = xmlNodeRow["CheckSpecifications"].InnerText;
            }
            catch { }
            try
            {
                dataret.NoTemplateDiscount = Int32.Parse(xmlNodeRow["NoTemplateDiscount"].InnerText);
            }
            catch { }
            try
            {
                dataret.WarrantyLaborOnlyPrice = decimal.Parse(xmlNodeRow["WarrantyLaborOnlyPrice"].InnerText, CultureInfo.InvariantCulture);
            }
            catch { }
            // The int returned by SaveData is ignored, and the filled record is returned either
            // way.
            Manager.SaveData(dataret, blnSync);
            return dataret;
        }

        /// <summary>
        /// Materializes the repository sequence into a List, so the query runs here and callers can
        /// count and index the result.
        /// </summary>
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }
        public static int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }
        public static int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }
    }
}
