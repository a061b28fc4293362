/*
 * Describes the invoice payment row kept in SQLite. It links to invoice, payment type, card type
 * and bill-to records by GUID string, and holds the amount, card details and expiry on top of the
 * base columns. DS supplies the matching DataSet table layout.
 */
using System;
using SQLite;
using DataControl.Data;
using DataControl.Contracts;
// Custom Namespaces
using DataControl.Data.InvoicePayment;
using System.Data;

namespace DataControl.Data.InvoicePayment
{
	public class Data   : BusinessEntityBase
	{
		#region Initialization
		public Data ()
		{
		}
		#endregion Initialization

		#region Public Properties
		
		/// <summary>
		/// SQLite-net builds an index on this column, so payments can be found by invoice without a
		/// full table scan.
		/// </summary>
		[Indexed()]
		public string  tblInvoiceGUIDs { get; set; }
		public string  tblPaymentTypeGUIDs { get; set; }
		public string  tblCardTypeGUIDs { get; set; }
		public decimal  Amount { get; set; }
		public string  CardNumber { get; set; }
		public DateTime  ExpDate { get; set; }
		public string  VerifyID { get; set; }
		public string  AuthNumber { get; set; }
		public string  tblCustomerBillToGUIDs { get; set; }
		
		// expose a DataSet that includes base class members
		public static DataSet DS {
			get {
				// These column names must match the keys the row-filling code writes. All are
				// untyped, so every value ends up as a string in the DataSet.
				DataSet ds = basicDS;
				ds.Tables[0].Columns.Add("tblInvoiceGUIDs");
				ds.Tables[0].Columns.Add("tblPaymentTypeGUIDs");
				ds.Tables[0].Columns.Add("tblCardTypeGUIDs");
				ds.Tables[0].Columns.Add("Amount");
				ds.Tables[0].Columns.Add("CardNumber");
				ds.Tables[0].Columns.Add("ExpDate");
				ds.Tables[0].Columns.Add("VerifyID");
				ds.Tables[0].Columns.Add("AuthNumber");
				ds.Tables[0].Columns.Add("tblCustomerBillToGUIDs");
				return ds;
			}
		}
		#endregion Public Properties

	}
}
