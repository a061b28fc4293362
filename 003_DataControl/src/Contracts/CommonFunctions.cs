/*
 * Decides during sync whether an incoming XML row is at least as new as the stored entity.
 */
using System;
using System.Xml;
using DataControl.Contracts;

namespace DataControl.Contracts
{
	public class CommonFunctions
	{
		public CommonFunctions ()
		{
		}
	
		/// <summary>
		/// Uses ChangeDateTime, or CreateDateTime if the row lacks it, and returns false only when
		/// the stored date is later; e.g. stored 10:05 against row 10:00 gives false, while equal
		/// dates give true.
		/// </summary>
		public static bool CompareSyncDates (BusinessEntityBase p_itemData, XmlNode p_xmlNodeRow)
		{
			XmlNode nodeDate;
			string strNodeDate = "ChangeDateTime";
			nodeDate = p_xmlNodeRow[strNodeDate];
			if (nodeDate == null)
			{
				strNodeDate = "CreateDateTime";
				nodeDate = p_xmlNodeRow[strNodeDate];
			}
			
			int intResultComparison = 0;

			if (strNodeDate == "ChangeDateTime")
				intResultComparison = DateTime.Compare(p_itemData.ChangeDateTime, DateTime.Parse(nodeDate.InnerText));
			else
				intResultComparison = DateTime.Compare(p_itemData.CreateDateTime, DateTime.Parse(nodeDate.InnerText));

			if (intResultComparison > 0)
				return false;

			return true;
		}
	}
}
