/*
 * Serves licensing settings as typed Data objects or as a DataSet, and imports them from XML rows.
 * GetDS reads rows through the GetDatas wrappers, which copy Repository results into new List
 * instances, and copies each one into a row of the table built by Data.DS. save matches an
 * incoming XML row to a stored one by its GUIDs text, overwrites the fields it can read, and
 * writes the result through SaveData. The Repository singleton opens the database on first use.
 */
using System;
using SQLite;
using System.Collections.Generic;
using DataControl.Contracts;
using System.Xml;
using System.Data;

namespace DataControl.Settings.Licensing
{
    public static class Manager
    {
		static Manager()
		{
		}
		
      /// <summary>
      /// An empty strField reads every row and ignores strValue and strOrderBy; any other value,
      /// including null, goes to the filtered overload. Example: GetDS("State", "OH", "Name")
      /// builds one DataRow per matching record, and no match yields the table with no rows.
      /// </summary>
      public static DataSet GetDS(string strField, string strValue, string strOrderBy)
      {
         IList<Data> objData = null;
         if (strField == "")
         {
            // The cast to List holds because GetDatas returns a new List; it would throw if that
            // wrapper returned another IList type.
            objData = (List<Data>) Manager.GetDatas ();
         }
         else
         {
            objData = (List<Data>) Manager.GetDatas (strField, strValue, strOrderBy);
         }
         DataSet ds = Data.DS;
         for (int i = 0; i < objData.Count; i++)
         {
            DataRow dr = ds.Tables[0].NewRow ();
            dr["id"] = objData[i].id;
            dr["GUIDs"] = objData[i].GUIDs;
            dr["CreateDateTime"] = objData[i].CreateDateTime;
            dr["CreateUser"] = objData[i].CreateUser;
            dr["CreateMachine"] = objData[i].CreateMachine;
            dr["ChangeDateTime"] = objData[i].ChangeDateTime;
            dr["ChangeUser"] = objData[i].ChangeUser;
            dr["ChangeMachine"] = objData[i].ChangeMachine;
            dr["Inactive"] = objData[i].Inactive;
            dr["LicensedTo"] = objData[i].LicensedTo;
            dr["CompanyGUIDs"] = objData[i].CompanyGUIDs;
            dr["LocationGUIDs"] = objData[i].LocationGUIDs;
            dr["Name"] = objData[i].Name;
            dr["Address1"] = objData[i].Address1;
            dr["Address2"] = objData[i].Address2;
            dr["City"] = objData[i].City;
            dr["State"] = objData[i].State;
            dr["Zip"] = objData[i].Zip;
            dr["Country"] = objData[i].Country;
            dr["Phone"] = objData[i].Phone;
            dr["Fax"] = objData[i].Fax;
            dr["DiscountPreTax"] = objData[i].DiscountPreTax;
            dr["HHInvoicesStored"] = objData[i].HHInvoicesStored;
            dr["ItemEntryDupAddOne"] = objData[i].ItemEntryDupAddOne;
            dr["ItemEntryDupNotify"] = objData[i].ItemEntryDupNotify;
            dr["UPCBaseValue"] = objData[i].UPCBaseValue;
            dr["UPCBaseSuppressZeros"] = objData[i].UPCBaseSuppressZeros;
            dr["UPCMinLength"] = objData[i].UPCMinLength;
            dr["EditAutoInvoiceBeforeEmailing"] = objData[i].EditAutoInvoiceBeforeEmailing;
            ds.Tables[0].Rows.Add (dr);
         }
         return ds;
      }

      /// <summary>
      /// Upserts by GUIDs: the first stored row with the same GUIDs text is updated, otherwise a
      /// new Data is filled. A missing GUIDs element throws NullReferenceException, since both
      /// reads of it sit outside any try.
      /// </summary>
      public static Data save (XmlNode xmlNodeRow)
      {
         IList<Data> rows = Manager.GetDatas ("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
         Data item = null;
         if (rows == null || rows.Count == 0)
         {
			 item = new Data ();
         }
         else
         {
			 item = rows[0];
         }
         item.GUIDs = xmlNodeRow["GUIDs"].InnerText;
         // Each field is read in its own try, so a missing element or an unparsable value leaves
         // that property as it was: the stored value on update, the type's default on a new row.
         // DateTime.Parse and int.Parse use the current culture, so the order of day and month in
         // a date depends on device settings.
         try { item.CreateDateTime = DateTime.Parse (xmlNodeRow["CreateDateTime"].InnerText); } catch {}
         try { item.CreateUser = xmlNodeRow["CreateUser"].InnerText; } catch {}
         try { item.CreateMachine = xmlNodeRow["CreateMachine"].InnerText; } catch {}
         try { item.ChangeDateTime = DateTime.Parse (xmlNodeRow["ChangeDateTime"].InnerText); } catch {}
         try { item.ChangeUser = xmlNodeRow["ChangeUser"].InnerText; } catch {}
         try { item.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText; } catch {}
         try { item.Inactive = int.Parse (xmlNodeRow["Inactive"].InnerText); } catch {}
         try { item.LicensedTo = xmlNodeRow["LicensedTo"].InnerText; } catch {}
         try { item.CompanyGUIDs = xmlNodeRow["CompanyGUIDs"].InnerText; } catch {}
         try { item.LocationGUIDs = xmlNodeRow["LocationGUIDs"].InnerText; } catch {}
         try { item.Name = xmlNodeRow["Name"].InnerText; } catch {}
         try { item.Address1 = xmlNodeRow["Address1"].InnerText; } catch {}
         try { item.Address2 = xmlNodeRow["Address2"].InnerText; } catch {}
         try { item.City = xmlNodeRow["City"].InnerText; } catch {}
         try { item.State = xmlNodeRow["State"].InnerText; } catch {}
         try { item.Zip = xmlNodeRow["Zip"].InnerText; } catch {}
         try { item.Country = xmlNodeRow["Country"].InnerText; } catch {}
         try { item.Phone = xmlNodeRow["Phone"].InnerText; } catch {}
         try { item.Fax = xmlNodeRow["Fax"].InnerText; } catch {}
         try { item.DiscountPreTax = int.Parse (xmlNodeRow["DiscountPreTax"].InnerText); } catch {}
         try { item.HHInvoicesStored = int.Parse (xmlNodeRow["HHInvoicesStored"].InnerText); } catch {}
         try { item.ItemEntryDupAddOne = int.Parse (xmlNodeRow["ItemEntryDupAddOne"].InnerText); } catch {}
         try { item.ItemEntryDupNotify = int.Parse (xmlNodeRow["ItemEntryDupNotify"].InnerText); } catch {}
         try { item.UPCBaseValue = xmlNodeRow["UPCBaseValue"].InnerText; } catch {}
         try { item.UPCBaseSuppressZeros = int.Parse (xmlNodeRow["UPCBaseSuppressZeros"].InnerText); } catch {}
         try { item.UPCMinLength = int.Parse (xmlNodeRow["UPCMinLength"].InnerText); } catch {}
         try { item.EditAutoInvoiceBeforeEmailing = int.Parse (xmlNodeRow["EditAutoInvoiceBeforeEmailing"].InnerText); } catch {}
         // Saving happens even when every field read failed, so an XML row holding only GUIDs
         // still creates or rewrites a record.
         Manager.SaveData(item);
         return item;
      }

      /// <summary>
      /// The empty strField selects every stored row.
      /// </summary>
      public static DataSet GetDS()
      {
         return GetDS ("", "", "");
      }
        
        public static Data GetDatas(int id) { return Repository.GetDatas (id); }
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy) { return new List<Data> (Repository.GetDatas (strField, strValue, strOrderBy)); }
        public static IList<Data> GetDatas() { return new List<Data>(Repository.GetDatas ()); }
        public static int SaveData(Data item) { return Repository.SaveData (item); }
        public static int DeleteData(Data item) { return Repository.DeleteData (item); }
    }
}
