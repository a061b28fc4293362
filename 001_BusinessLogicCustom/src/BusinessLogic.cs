/*
 * Passes data-set loading, updating, retrieval and sync calls straight through to the inherited
 * BusinessLogicStand.BusinessLogic and adds no logic of its own, so callers here reach the base
 * behavior through these wrappers.
 */
using System.Data;

namespace BusinessLogicCustom
{
    public class BusinessLogic : BusinessLogicStand.BusinessLogic
    {           
        /// <summary>
        /// Hides the inherited getDS and runs it on a fresh base instance, so no instance state of
        /// this object is used.
        /// </summary>
        public new DataSet getDS(string p_strXML)
        {
            return new BusinessLogicStand.BusinessLogic().getDS(p_strXML);
        }

        public static string UpdateDS(string p_strFormName, string p_strParentGUIDs, string p_strXML, ref DataSet p_ds)
        {
            return BusinessLogicStand.BusinessLogic.UpdateDS(p_strFormName, p_strParentGUIDs, p_strXML, ref p_ds);
        }

        public static DataSet retrieveDatabaseDS(string DataName, string strField, string strValue)
        {
            // Forwards an empty order-by string, matching the four-argument overload called with
            // "".
            return BusinessLogicStand.BusinessLogic.retrieveDatabaseDSbase(DataName, strField, strValue, "");
        }

        public static DataSet retrieveDatabaseDS(string DataName, string strField, string strValue, string strOrderBy)
        {
            return BusinessLogicStand.BusinessLogic.retrieveDatabaseDSbase(DataName, strField, strValue, strOrderBy);
        }

        public static DataSet retrieveDatabaseDS(string DataName)
        {
            return BusinessLogicStand.BusinessLogic.retrieveDatabaseDSbase(DataName);
        }

        public static void SyncNow(string p_strVersionNumber)
        {
            BusinessLogicStand.BusinessLogic.SyncNow(p_strVersionNumber);
        }
    }
}
