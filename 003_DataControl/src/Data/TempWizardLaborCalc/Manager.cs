/*
 * Exposes TempWizardLaborCalc records by forwarding each call to Repository. Query results are
 * copied into new List instances, so callers get a list they can index and count, and the query
 * has been fully read before the method returns. Single-row reads, saves and deletes pass the
 * repository result straight through.
 */
using System;
using SQLite;
using System.Collections.Generic;
using DataControl.Contracts;

namespace DataControl.Data.TempWizardLaborCalc
{
    public static class Manager
    {
		static Manager()
		{
		}
		
        public static Data GetDatas(int id) { return Repository.GetDatas (id); }
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy) { return new List<Data> (Repository.GetDatas (strField, strValue, strOrderBy)); }
        public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy) { return new List<Data> (Repository.GetDatas (strField, strValue, strOrderBy)); }
        public static IList<Data> GetDatas() { return new List<Data>(Repository.GetDatas ()); }
        public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax) { return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax)); }
        public static int SaveData(Data item) { return Repository.SaveData (item); }
        public static int SaveData(Data item, bool blnSync) { return Repository.SaveData (item, blnSync); }
        public static int DeleteData(Data item) { return Repository.DeleteData (item); }
    }
}
