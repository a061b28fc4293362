/*
 * Moves product-line rows between the SQLite store, DataSets and XML rows, following the same read
 * and save pattern as the sibling managers. Reads fetch through Repository, copy into a list and
 * fill a DataSet laid out by Data.DS. The save method locates the entity by GUIDs or creates one,
 * then applies the sync date check. It then copies each field from XML, parsing decimals with
 * invariant culture and turning the ManualPrice integer back into a PricingType. ManualPrice
 * travels as an integer in both directions.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using SQLite;
using System.Xml;
using System.Data;
using System.Security.Cryptography;
using DataControl.Contracts;


namespace DataControl.Data.InvoiceCabinetProduct
{
	public static class Manager
	{
		/* methods */
		public static DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			IList<Data> datarets = null;
			// An empty field name returns all rows; any other value, including null, runs the
			// filtered query.
			if (strField == "") 
			{
				datarets = GetDatas();
			}
			else 
			{
				datarets = GetDatas(strField, strValue, strOrderBy);
			}
			
			return CreateDS(datarets);
		}
		/// <summary>
		/// Same row shape as GetDS, limited to what the repository's changed-items query returns
		/// for the two dates.
		/// </summary>
		public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			IList<Data> datarets = null;
			datarets = GetDatasChanged(p_dtStart, p_dtMax);
			
			return CreateDS(datarets);
		}
		
		/// <summary>
		/// Each entity becomes one row; every key must be a column of Data.DS or the base layout,
		/// or the DataRow throws.
		/// </summary>
		private static DataSet CreateDS(IList<Data> datarets)
		{
			DataSet ds = Data.DS;
			
			for (int i = 0; i < datarets.Count; i++) 
			{
				DataRow dr = ds.Tables[0].NewRow();
				dr["id"] = datarets[i].id;
				dr["GUIDs"] = datarets[i].GUIDs;
				dr["CreateDateTime"] = datarets[i].CreateDateTime;
				dr["CreateUser"] = datarets[i].CreateUser;
				dr["CreateMachine"] = datarets[i].CreateMachine;
				dr["ChangeDateTime"] = datarets[i].ChangeDateTime;
				dr["ChangeUser"] = datarets[i].ChangeUser;
				dr["ChangeMachine"] = datarets[i].ChangeMachine;
				dr["Inactive"] = datarets[i].Inactive;
				dr["tblInvoiceCabinetGUIDs"] = datarets[i].tblInvoiceCabinetGUIDs;
				dr["tblProductGUIDs"] = datarets[i].tblProductGUIDs;
				dr["Quantity"] = datarets[i].Quantity;
				dr["Price"] = datarets[i].Price;
				dr["Taxable"] = datarets[i].Taxable;
				// GetHashCode on an int-backed enum yields its numeric value, e.g. VolumeDiscount
				// gives 2, matching what save parses back.
				dr["ManualPrice"] = datarets[i].ManualPrice.GetHashCode();
				dr["Notes"] = datarets[i].Notes;
				dr["CheckSpecifications"] = datarets[i].CheckSpecifications;
				dr["WizardCalculated"] = datarets[i].WizardCalculated;
				ds.Tables[0].Rows.Add(dr);
			}
			
			return ds;
		}

		public static Data save(XmlNode xmlNodeRow, bool blnSync)
		{
			// Finds the entity by GUIDs only, taking the first match; the GUIDs element must
			// exist, as this read is unguarded.
			IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
			Data dataret = null;

			if (datarets == null || datarets.Count == 0)
				dataret = new Data();
			else
				dataret = datarets[0];

			// In sync mode a stored entity newer than the row is returned as is, with nothing
			// copied or saved.
			if (blnSync) 
			{
				if (!CommonFunctions.CompareSyncDates(dataret, xmlNodeRow))
					return dataret;
			} 
			
			dataret.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			
			// Every optional field is copied in its own try, so a missing element or a bad value
			// skips just that field and keeps the old value.
			try
			{
				dataret.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
			}
			catch
			{
			}
			try 
			{
				dataret.CreateUser = xmlNodeRow["CreateUser"].InnerText;
			}
			catch 
			{}

			try 
			{
				dataret.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
			}
			catch 
			{}

			try 
			{
				dataret.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
			}
			catch 
			{}

			try 
			{
				dataret.ChangeUser =xmlNodeRow["ChangeUser"].InnerText;
			}
			catch 
			{}

			try 
			{
				dataret.ChangeMachine =xmlNodeRow["ChangeMachine"].InnerText;
			}
			catch 
			{}
			
			try 
			{
				dataret.Inactive =int.Parse(xmlNodeRow["Inactive"].InnerText);
			}
			catch 
			{}
			try
			{
				dataret.tblInvoiceCabinetGUIDs = xmlNodeRow["tblInvoiceCabinetGUIDs"].InnerText;
			}
			catch
			{}
			try
			{
				dataret.tblProductGUIDs = xmlNodeRow["tblProductGUIDs"].InnerText;
			}
			catch
			{}
			try 
			{
				// Quantity and Price are read with a period as the decimal separator.
				dataret.Quantity =decimal.Parse(xmlNodeRow["Quantity"].InnerText, CultureInfo.InvariantCulture);
			}
			catch 
			{}
			try 
			{
				dataret.Price =decimal.Parse(xmlNodeRow["Price"].InnerText, CultureInfo.InvariantCulture);
			}
			catch 
			{}
			try 
			{
				// Maps the integer back to a PricingType. A value outside the enum, such as 9,
				// matches no branch and leaves ManualPrice as it was.
				int intValue = int.Parse(xmlNodeRow["ManualPrice"].InnerText);
				// For example, "-1" matches ManualChange and "3" matches SpecificCustomerPrice;
				// text that is not an integer throws in int.Parse and is swallowed below.
				if (intValue == Data.PricingType.Defaults.GetHashCode())
					dataret.ManualPrice = Data.PricingType.Defaults;
				else if (intValue == Data.PricingType.ManualChange.GetHashCode())
					dataret.ManualPrice = Data.PricingType.ManualChange;
				else if (intValue == Data.PricingType.NotSetYet.GetHashCode())
					dataret.ManualPrice = Data.PricingType.NotSetYet;
				else if (intValue == Data.PricingType.SpecificCustomerPrice.GetHashCode())
					dataret.ManualPrice = Data.PricingType.SpecificCustomerPrice;
				else if (intValue == Data.PricingType.TemplateDiscount.GetHashCode())
					dataret.ManualPrice = Data.PricingType.TemplateDiscount;
				else if (intValue == Data.PricingType.VolumeDiscount.GetHashCode())
					dataret.ManualPrice = Data.PricingType.VolumeDiscount;
				else if (intValue == Data.PricingType.WarrantyPrice.GetHashCode())
					dataret.ManualPrice = Data.PricingType.WarrantyPrice;
				else if (intValue == Data.PricingType.TemplateDefault.GetHashCode())
					dataret.ManualPrice = Data.PricingType.TemplateDefault;
				else if (intValue == Data.PricingType.ColorCombo.GetHashCode())
					dataret.ManualPrice = Data.PricingType.ColorCombo;
				else if (intValue == Data.PricingType.DefaultApplyColorCombo.GetHashCode())
					dataret.ManualPrice = Data.PricingType.DefaultApplyColorCombo;
			}
			catch 
			{}

			try
			{
				dataret.Taxable = xmlNodeRow["Taxable"].InnerText;
			}
			catch
			{}
			try
			{
				dataret.Notes = xmlNodeRow["Notes"].InnerText;
			}
			catch
			{}
			try
			{
				dataret.CheckSpecifications = xmlNodeRow["CheckSpecifications"].InnerText;
			}
			catch
			{}
			try 
			{
				// WizardCalculated is read as an integer, so text like "true" fails and keeps the
				// previous value.
				dataret.WizardCalculated =int.Parse(xmlNodeRow["WizardCalculated"].InnerText);
			}
			catch 
			{}
			// Saves whenever the sync check passed, even if no optional field copied, so a new
			// entity may be stored with only GUIDs set.
			SaveData(dataret, blnSync);
			return dataret;
		}

		public static DataSet GetDS() 			{ return GetDS("", "", ""); }
		public static Data GetDatas(int id)		{ return Repository.GetDatas(id); }
		/// <summary>
		/// Each list wrapper copies the repository's enumerable into a List, so callers get a fully
		/// read, countable result.
		/// </summary>
		public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy) 		{ return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy)); }
		public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy) 	{ return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy)); }
		public static IList<Data> GetDatas() 	{ return new List<Data>(Repository.GetDatas()); }
		public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax) 	{ return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax)); }
		public static int SaveData(Data item)	{ return Repository.SaveData(item); }
		public static int SaveData(Data item, bool blnSync)	{ return Repository.SaveData(item, blnSync); }
		public static int DeleteData(Data item)	{ return Repository.DeleteData(item); }
	}
}
