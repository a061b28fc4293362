/*
 * Adds an indexed Name, a Description, a decimal PercentDisc and a tblProductGroupGUIDs link to
 * the shared entity base, both for SQLite and for the DataSet that Manager fills.
 */
namespace DataControl.Data.Template
{
    using Contracts;

	using SQLite;
	using System.ComponentModel;
	using System.Data;
	
	public class Data : Contracts.BusinessEntityBase
	{
		public Data()
		{
		}

		#region " Properties "

			[Indexed]
			public string Name { get; set; }

			public string Description { get; set; }

			public decimal PercentDisc { get; set; }

			public string tblProductGroupGUIDs { get; set; }

			#endregion

			/// <summary>
			/// The four columns are added by name only, so they are string-typed; PercentDisc is
			/// therefore held as text in this table.
			/// </summary>
			public static DataSet DS
			{
				get
				{
					DataSet _dataset = BusinessEntityBase.basicDS;
					_dataset.Tables[0].Columns.Add("Name");
					_dataset.Tables[0].Columns.Add("Description");
					_dataset.Tables[0].Columns.Add("PercentDisc");
					_dataset.Tables[0].Columns.Add("tblProductGroupGUIDs");
					return _dataset;
				}
			}

	}


}
