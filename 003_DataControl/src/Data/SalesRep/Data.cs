/*
 * Adds an indexed Name to the shared entity base, both as a stored SQLite property and as a text
 * column in the DataSet that Manager fills.
 */
namespace DataControl.Data.SalesRep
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
			public string Name { get; set; }

			#endregion

			public static DataSet DS
			{
				get
				{
					DataSet _dataset = BusinessEntityBase.basicDS;
					_dataset.Tables[0].Columns.Add("Name");
					return _dataset;
				}
			}

	}


}
