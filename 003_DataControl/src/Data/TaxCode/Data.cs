/*
 * Adds an indexed Code, two decimal rates and two integer fields to the shared entity base, both
 * for SQLite storage and for the DataSet that Manager fills.
 */
namespace DataControl.Data.TaxCode
{
    using Contracts;

	using SQLite;
	using System.Data;
	
	public class Data : Contracts.BusinessEntityBase
	{
		public Data()
		{
		}

		#region " Properties "

			[Indexed]
			public string Code { get; set; }

			public decimal TaxRate1 { get; set; }

			public decimal TaxRate2 { get; set; }

			public int TaxExempt { get; set; }

			public int ProductTaxRate { get; set; }

			#endregion

			/// <summary>
			/// Columns added by name only are string-typed, so the rates and integer fields that
			/// CreateDS writes are held here as text.
			/// </summary>
			public static DataSet DS
			{
				get
				{
					DataSet _dataset = BusinessEntityBase.basicDS;
					_dataset.Tables[0].Columns.Add("Code");
					_dataset.Tables[0].Columns.Add("TaxRate1");
					_dataset.Tables[0].Columns.Add("TaxRate2");
					_dataset.Tables[0].Columns.Add("TaxExempt");
					_dataset.Tables[0].Columns.Add("ProductTaxRate");
					return _dataset;
				}
			}

	}


}
