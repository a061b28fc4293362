/*
 * Moves invoice records between three forms: SQLite records reached through Repository, XML rows
 * from synchronization, and DataSets for callers. Reads go through the GetDatas overloads, which
 * copy the repository's sequence into a List so that CreateDS can count and index it. CreateDS
 * then maps each record onto a row of the Data.DS schema. save merges one XML row into the stored
 * record with the same GUIDs, or into a new one, and writes it back through SaveData with the sync
 * flag.
 */
using System;
using System.Globalization;
using System.Data;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace DataControl.Data.Invoice
{
    public static class Manager
    {
        #region Fetch array of Items

        /// <summary>
        /// An empty strField means no filter: every record is returned, and strValue and strOrderBy
        /// are ignored. A null strField is not equal to "" and so takes the filtered path.
        /// </summary>
        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

            if (strField == "")
                datarets = Manager.GetDatas();
            else
                datarets = Manager.GetDatas(strField, strValue, strOrderBy);

            return CreateDS(datarets);
        }

        /// <summary>
        /// Returns the records the repository reports as changed between the two dates;
        /// Database.GetItemsChanged decides how the bounds are matched.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = Manager.GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        /// <summary>
        /// Copies each record into a new row, in list order. The base columns (id, GUIDs, audit
        /// fields, Inactive, Notes) must come from basicDS, because Data.DS adds only the invoice
        /// columns. Writing to a column name the table lacks throws ArgumentException. An empty
        /// list gives the schema with no rows.
        /// </summary>
        private static DataSet CreateDS(IList<Data> datarets)
        {
            // The schema comes from the DS getter on each call, and rows go only into its first
            // table.
            DataSet ds = Data.DS;
            for (int i = 0; i < datarets.Count; i++)
            {
                DataRow dr = ds.Tables[0].NewRow()
                ;
                dr["id"] = datarets[i].id
                ;
                dr["GUIDs"] = datarets[i].GUIDs
                ;
                dr["CreateDateTime"] = datarets[i].CreateDateTime
                ;
                dr["CreateUser"] = datarets[i].CreateUser
                ;
                dr["CreateMachine"] = datarets[i].CreateMachine
                ;
                dr["ChangeDateTime"] = datarets[i].ChangeDateTime
                ;
                dr["ChangeUser"] = datarets[i].ChangeUser
                ;
                dr["ChangeMachine"] = datarets[i].ChangeMachine
                ;
                dr["Inactive"] = datarets[i].Inactive;
                dr["tblCustomerGUIDs"] = datarets[i].tblCustomerGUIDs
                ;
                dr["tblCustomerBillToGUIDs"] = datarets[i].tblCustomerBillToGUIDs
                ;
                dr["tblCustomerShipToGUIDs"] = datarets[i].tblCustomerShipToGUIDs
                ;
                dr["Invoice"] = datarets[i].Invoice
                ;
                dr["CustomerPO"] = datarets[i].CustomerPO
                ;
                dr["Subtotal"] = datarets[i].Subtotal
                ;
                dr["Discount"] = datarets[i].Discount
                ;
                dr["Tax"] = datarets[i].Tax
                ;
                dr["LowTax"] = datarets[i].LowTax
                ;
                dr["OtherChargesType"] = datarets[i].OtherChargesType
                ;
                dr["OtherCharges"] = datarets[i].OtherCharges
                ;
                dr["OtherCharges2Type"] = datarets[i].OtherCharges2Type
                ;
                dr["OtherCharges2"] = datarets[i].OtherCharges2
                ;
                dr["Signature"] = datarets[i].Signature
                ;
                dr["InvoiceFlag"] = datarets[i].InvoiceFlag
                ;
                dr["DiscountType"] = datarets[i].DiscountType
                ;
                dr["SignedName"] = datarets[i].SignedName
                ;
                dr["tblSynchronizeGUIDs"] = datarets[i].tblSynchronizeGUIDs
                ;
                dr["TotalTaxable"] = datarets[i].TotalTaxable
                ;
                dr["tblPackagingGUIDs"] = datarets[i].tblPackagingGUIDs
                ;
                dr["PackagingCharges"] = datarets[i].PackagingCharges
                ;
                dr["tblPackaging2GUIDs"] = datarets[i].tblPackaging2GUIDs
                ;
                dr["PackagingCharges2"] = datarets[i].PackagingCharges2
                ;
                dr["AfterDiscount"] = datarets[i].AfterDiscount
                ;
                dr["GrandTotal"] = datarets[i].GrandTotal
                ;
                dr["tblTypeCodeGUIDs"] = datarets[i].tblTypeCodeGUIDs
                ;
                dr["Voided"] = datarets[i].Voided
                ;
                dr["DateSigned"] = datarets[i].DateSigned
                ;
                // Notes is not among the columns Data.DS adds, so this assignment depends on the
                // base schema having it.
                dr["Notes"] = datarets[i].Notes
                ;
                dr["TotalQtyOfItemsSold"] = datarets[i].TotalQtyOfItemsSold
                ;
                dr["InvoiceRep"] = datarets[i].InvoiceRep
                ;
                dr["OrderNumber"] = datarets[i].OrderNumber
                ;
                dr["OrderStatus"] = datarets[i].OrderStatus
                ;
                dr["InvoiceEditable"] = datarets[i].InvoiceEditable
                ;
                // NewRow gives a detached row; without Rows.Add it would not appear in the result.
                ds.Tables[0].Rows.Add(dr);
            }

            return ds;
        }

        #endregion

        /// <summary>
        /// Merges or inserts one XML row. The GUIDs element is required: if it is missing,
        /// xmlNodeRow["GUIDs"] is null and reading InnerText throws before anything is saved. Each
        /// other field is copied in its own try block. A missing element or unparseable text leaves
        /// that field as it was: the stored value for an existing record, or the type default for a
        /// new one.
        /// </summary>
        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // The lookup is by GUIDs, ordered by invoice number; if several records match, only
            // the first is updated.
            IList<Data> items = Manager.GetDatas("GUIDs",xmlNodeRow["GUIDs"].InnerText,"Invoice");
            Data data = null;
            // A null or empty result means nothing is stored under this GUIDs, so a new Data is
            // filled and handed to SaveData.
            if (items == null || items.Count == 0)
                data = new Data();
            else
                data = items[0];

            // When syncing, CompareSyncDates decides whether the incoming row is applied. On false
            // the record is returned untouched and nothing is written; for an unmatched GUIDs this
            // is an unsaved, empty Data.
            if (blnSync)
            {
                if (!Contracts.CommonFunctions.CompareSyncDates(data, xmlNodeRow))
                    return data;
            }

            // Not wrapped in try, since the element was already read successfully during the
            // lookup.
            data.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            try
            {
                // DateTime.Parse uses the current culture, so date text is read by the device's
                // conventions, unlike the decimals below.
                data.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            } catch
            {
			}
            try
            {
                data.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            } catch
            {
			}
            try
            {
                data.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            } catch
            {
			}
            try
            {
                data.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            } catch
            {
			}
            try
            {
                data.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            } catch
            {
			}
            try
            {
                data.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            } catch
            {
			}
            try
            {
                // Needs integer text: '1' gives 1, while 'true' or an empty element throws and
                // keeps the prior value.
                data.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            } catch
            {
			}
            try
            {
                data.tblCustomerGUIDs = xmlNodeRow["tblCustomerGUIDs"].InnerText;
            } catch
            {
			}
            try
            {
                data.tblCustomerBillToGUIDs = xmlNodeRow["tblCustomerBillToGUIDs"].InnerText;
            } catch
            {
			}
            try
            {
                data.tblCustomerShipToGUIDs = xmlNodeRow["tblCustomerShipToGUIDs"].InnerText;
            } catch
            {
			}
            try
            {
                // Same rule for the invoice number: '1045' becomes 1045, while 'INV-1045' is
                // dropped silently and the old number stays.
                data.Invoice = int.Parse(xmlNodeRow["Invoice"].InnerText);
            } catch
            {
			}
            try
            {
                data.CustomerPO = xmlNodeRow["CustomerPO"].InnerText;
            } catch
            {
			}
            try
            {
                // Amounts are read with a period as the decimal separator, as the server writes
                // them, whatever the device culture.
                data.Subtotal = decimal.Parse(xmlNodeRow["Subtotal"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                // decimal.Parse defaults to NumberStyles.Number, which allows a leading minus and
                // thousands separators. So '1,234.50' reads as 1234.50, and '12,50' reads as 1250
                // because the comma is taken as a group separator.
                data.Discount = decimal.Parse(xmlNodeRow["Discount"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                data.Tax = decimal.Parse(xmlNodeRow["Tax"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                data.LowTax = decimal.Parse(xmlNodeRow["LowTax"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                data.OtherChargesType = xmlNodeRow["OtherChargesType"].InnerText;
            } catch
            {
			}
            try
            {
                data.OtherCharges = decimal.Parse(xmlNodeRow["OtherCharges"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                data.OtherCharges2Type = xmlNodeRow["OtherCharges2Type"].InnerText;
            } catch
            {
			}
            try
            {
                data.OtherCharges2 = decimal.Parse(xmlNodeRow["OtherCharges2"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                data.Signature = xmlNodeRow["Signature"].InnerText;
            } catch
            {
			}
            try
            {
                data.InvoiceFlag = xmlNodeRow["InvoiceFlag"].InnerText;
            } catch
            {
			}
            try
            {
                data.DiscountType = xmlNodeRow["DiscountType"].InnerText;
            } catch
            {
			}
            try
            {
                data.SignedName = xmlNodeRow["SignedName"].InnerText;
            } catch
            {
			}
            try
            {
                data.tblSynchronizeGUIDs = xmlNodeRow["tblSynchronizeGUIDs"].InnerText;
            } catch
            {
			}
            try
            {
                data.TotalTaxable = decimal.Parse(xmlNodeRow["TotalTaxable"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                data.tblPackagingGUIDs = xmlNodeRow["tblPackagingGUIDs"].InnerText;
            } catch
            {
			}
            try
            {
                data.PackagingCharges = decimal.Parse(xmlNodeRow["PackagingCharges"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                data.tblPackaging2GUIDs = xmlNodeRow["tblPackaging2GUIDs"].InnerText;
            } catch
            {
			}
            try
            {
                data.PackagingCharges2 = decimal.Parse(xmlNodeRow["PackagingCharges2"].InnerText, CultureInfo.InvariantCulture);
            } catch
            {
			}
            try
            {
                data.AfterDiscount = decimal.Parse(xmlNodeRow["AfterDiscount"].InnerText, CultureInfo.InvariantCulture);
            }
            catch
            {
			}
            try
            {
                data.GrandTotal = decimal.Parse(xmlNodeRow["GrandTotal"].InnerText, CultureInfo.InvariantCulture);
            }
            catch
            {
			}
            try
            {
                data.tblTypeCodeGUIDs = xmlNodeRow["tblTypeCodeGUIDs"].InnerText;
            }
            catch
            {
			}
            try
            {
                data.Voided = xmlNodeRow["Voided"].InnerText;
            }
            catch
            {
			}
            try
            {
                // Also current-culture parsing; an empty element throws here, and the previous
                // signing date is kept.
                data.DateSigned = DateTime.Parse(xmlNodeRow["DateSigned"].InnerText);
            }
            catch
            {
			}
            try
            {
                data.Notes = xmlNodeRow["Notes"].InnerText;
            }
            catch
            {
			}
            try
            {
                // A decimal, so fractional quantities such as '2.5' are kept as 2.5.
                data.TotalQtyOfItemsSold = decimal.Parse(xmlNodeRow["TotalQtyOfItemsSold"].InnerText, CultureInfo.InvariantCulture);
            }
            catch
            {
			}
            try
            {
                data.InvoiceRep = xmlNodeRow["InvoiceRep"].InnerText;
            }
            catch
            {
			}
            try
            {
                data.OrderNumber = xmlNodeRow["OrderNumber"].InnerText;
            }
            catch
            {
			}
            try
            {
                data.OrderStatus = xmlNodeRow["OrderStatus"].InnerText;
            }
            catch
            {
			}
            try
            {
                // Read as an integer under the same rule as Inactive.
                data.InvoiceEditable = int.Parse(xmlNodeRow["InvoiceEditable"].InnerText);
            }
            catch
            {
			}

            // The integer result of SaveData is discarded; the caller gets back the same instance
            // that was filled.
            Manager.SaveData(data, blnSync);

            return data;
        }

        /// <summary>
        /// Same as GetDS with an empty field: every stored record.
        /// </summary>
        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }

        /// <summary>
        /// Fetches by the numeric id key, not by GUIDs; Database.GetItem decides what an unknown id
        /// yields.
        /// </summary>
        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }

        /// <summary>
        /// Copies the sequence into a new List, so the query runs here and callers get Count and
        /// indexing.
        /// </summary>
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        /// <summary>
        /// Takes parallel arrays of field names and values; Database.GetItems decides how they are
        /// combined.
        /// </summary>
        public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas()
        {
            return new List<Data>(Repository.GetDatas());
        }

        public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax));
        }

        //Save a single item or add a new item to the database
        public static int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }

        /// <summary>
        /// The sync flag is passed unchanged to the repository save.
        /// </summary>
        public static int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }

        //Ddelete a single item from the database
        public static int DeleteData(Data item)
        {
            // Forwards to the repository; the return value is whatever Database.DeleteItem
            // reports.
            return Repository.DeleteData(item);
        }
    }

}
